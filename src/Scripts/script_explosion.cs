/*
 * Spawned explosion effect: on creation it adds camera shake and plays a random explosion sound,
 * then on its first frame it spawns a ground-level damage box carrying its damage and shooter ID,
 * and it removes itself three seconds later. Awake runs inside Instantiate and Start runs later,
 * so a spawner can set damage and idOfPlayerWhoShot right after instantiating and they still reach
 * the box.
 */
using UnityEngine;

public class script_explosion : MonoBehaviour
{
    Globals global;

    public GameObject collisionBox;
    public int idOfPlayerWhoShot;
    public float damage;

    [SerializeField] private bool small;
    [SerializeField] private bool mid;
    [SerializeField] private bool tinySound;

    void Awake()
    {
        global = GameObject.Find("Globals").GetComponent<Globals>();

        if (global.camera_enableScreenShakeFromGuns)
        {
            // mid is checked before small, so a prefab with both flags adds 0.2; with neither flag
            // it adds the full 1.5.
            if (mid)
            {
                global.camera_cameraShake += 0.2f;
            }
            else if (small)
            {
                global.camera_cameraShake += 0.08f;
            }
            else
            {
                global.camera_cameraShake += 1.5f;
            }
        }

        int clipID = 0;

        if (tinySound)
        {
            // The integer Random.Range excludes its maximum, so the index stays within 0 to Length
            // - 1.
            clipID = Random.Range(0, State.AudioController.clip_explosion_small.Length);
            State.AudioController.PlaySfx(State.AudioController.clip_explosion_small[clipID], false);
        }
        else
        {
            clipID = Random.Range(0, State.AudioController.clip_explosion_medium.Length);
            State.AudioController.PlaySfx(State.AudioController.clip_explosion_medium[clipID], false);
        }
    }

    void Start()
    {
        Invoke("destroySelf", 3f);

        Vector3 boxPosition = transform.position;
        // The damage box is dropped to ground height, whatever height the explosion happened at.
        boxPosition.y = 0;

        Quaternion boxRotation = Quaternion.Euler(0, 0, 0);

        GameObject go = Instantiate(collisionBox, boxPosition, boxRotation);
        go.GetComponent<script_explosionDamageEnemy>().damage = damage;
        go.GetComponent<script_explosionDamageEnemy>().idOfPlayerWhoShotMe = idOfPlayerWhoShot;
    }

    private void destroySelf()
    {
        Destroy(gameObject);
    }
}
