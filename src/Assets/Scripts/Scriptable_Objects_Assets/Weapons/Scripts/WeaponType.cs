/*
 * Weapon asset: shop data, animation frames, bullet type, explosion settings, damage and clip
 * stats, recoil, bullet flight, rotation, ricochet, electric and elemental effects, and assorted
 * flags. The two enums tag each weapon with a primary role and a secondary trait; none is the
 * secondary default.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Weapon")]
public class WeaponType : ScriptableObject
{
	public enum weaponPrimaryCatagory 
	{
		HeavyHitter,
		GeneralPurpose,
		BulletSprayer,
		Trap,
		Healing
	}
	public enum weaponSecondaryCatagory 
	{
		none,
		Explosive,
		Fire,
		Ice,
		Acid,
		Electric,
		InstantShot,
		Bouncy
	}

	/// <summary>
	/// The new modifier hides the inherited Object.name. Reads through a WeaponType reference get
	/// this field, while reads through an Object reference get the asset name.
	/// </summary>
	public new string name;
	public bool hide;
	public Material spriteMat;
	[Tooltip("0. Pistol\n1. Shotgun\n2. Machine Gun\n3.Hitech")]
	public int category;
	public weaponPrimaryCatagory primaryCatagory;
	public weaponSecondaryCatagory secondaryCatagory;
	public int price;
	public Sprite storeSprite;
	[TextArea(3, 5)]
	public string storeDescription;

	[Header("Animation")]
	public bool animationStopsWhenReleased = false;
	public Material[] matFrames;
	
	[Header("Ammo")]
	public BulletType bulletType;
	
	[Header("Effects")]
	public bool explosive = false;
	public bool tinyExplosion = false;
	[Tooltip("Leave Blank For Normal")]
	public GameObject[] explosionObject;
	public float explosiveDamage;
	
	[Header("Important Stats")]
	public float damage;
	public int clipSize;
	/// <summary>
	/// bulletsPerShot counts bullets spawned per shot, while ammoCostPerShot counts clip rounds
	/// spent. The two differ, for example, when one round fires several bullets.
	/// </summary>
	public int bulletsPerShot;
	public float timeBetweenShots;
	public float reloadTime;
	public int enemyHitCount;

	[Header("To Player")]
	public bool automatic;
	[Tooltip("SINGLE SHOT\nLow: 1\nHigh: 7\n\nAUTOMATIC\nLow: .75\nHigh: 1.5")]
	public float knockbackAmount;
	public bool damageInDPS;
	
	[Header("To Bullet")]
	[Tooltip("How many bullets are consumed from clip each shot")]
	public int ammoCostPerShot;
	public float bulletTimeAlive;
	public float bulletSpeed;
	/// <summary>
	/// Range only bounds the Inspector slider; values assigned from code are not clamped. The same
	/// holds for percentSlowed_onIce.
	/// </summary>
	[Range(0, 1)]
	public float bulletSpeedVarient;
	[Tooltip("Multiplier for raising (-) or falling (+)")]
	public float fallSpeed;
	public bool spawnsObjectWhenHitsGround;
	public GameObject objectToSpawnWhenHitsGround;
	public bool fade;
	public float accuracyOffset;
	public float bulletKnockback;
	public bool canReHitEnemy;

	[Header("Rotation")]
	[Tooltip("How many degrees of range can the bullet rotate while moving?")]
	public float bulletRotationRange;
	[Tooltip("Does the bullet randomly change rotation direction?")]
	public bool randomRotationChange;
	/// <summary>
	/// A percentage on a 1 to 100 scale, not a 0 to 1 fraction like percentSlowed_onIce.
	/// </summary>
	[Tooltip("Percent chance bullet changes direction. 1-100")]
	public float randomRotationChangeChance;

	[Header("Ricochet")]
	public bool ricochet;
	public int ricochetTimesBeforeDestroy;

	[Header("Electrical")]
	public AudioClip electricalSound;
	public bool electricShock;
	public int electricShockEnemyCount;
	public float electricShockRefreshRate;
	public float electricShockReach;
	public GameObject electrickShockObject;

	[Header("Elemental")]
	public bool isFire;
	public bool isIce;
	public bool isAcid;
	
	[Header("Elemental Time")]
	public float time_onFire;
	public float time_onIce;
	public float time_onAcid;

	[Header("Elemental Effects")]
	public float damage_onFire;
	[Range(0, 1)]
	public float percentSlowed_onIce;
	[Tooltip("1 = 100% bonus meaning double damage")]
	public float percentWeakened_onAcid;

	[Header("Drops GameObject?")]
	public bool dropsObject;

	[Header("Audio And Visual")]
	public AudioClip sound_shoot;
	public float cameraShake;

	[Header("Random Stuff")]
	public bool holyDamage;
	public bool makeover;
	public bool haircut;
	public bool boomerang;
}
