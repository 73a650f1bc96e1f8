/*
 * One player's in-round state, kept in Globals.playerInfo and indexed by playerID. The healing
 * pickup adds to health and clamps it to State.StartingHealth.
 */
using UnityEngine;

public class PlayerInfo
{
	public HeroType hero;
	public CostumeType costume;

	public float cash;
	/// <summary>
	/// Fixed at four entries; each upgrade array below has two.
	/// </summary>
	public int[] ammo = new int[4];

	public bool alive;

	public WeaponType[] weapons;
	public WeaponType weapon;
	public int weapon_slot_selected;

	public int[] clip;

	public float time_between_shots;
	public float reload_time;

	public float health;
	public float speed;
	public float knockback;
	public Vector3 knockback_direction = Vector3.zero;

	public int[] upgrades_count = new int[2];

	public int[] upgrades_damage = new int[2];
	public int[] upgrades_reload_speed = new int[2];
	public int[] upgrades_time_between_shots = new int[2];
	public int[] upgrades_bullet_speed = new int[2];
	public int[] upgrades_ricochet = new int[2];
}
