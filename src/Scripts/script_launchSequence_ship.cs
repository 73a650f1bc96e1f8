/*
 * Crash landing sequence. The object moves to the player spawn, hides the player and plays the
 * glass-crash audio, then after a 1.5 second delay drops the falling ship at 30 units per second
 * until it reaches y = 0. HitGround then spawns the explosion, shows the player again, and
 * replaces the falling ship with a grounded ship that becomes the shared store reference; this
 * object is removed ten seconds later.
 */
using UnityEngine;

public class script_launchSequence_ship : MonoBehaviour
{
    [SerializeField] GameObject fallingShipObject;
    [SerializeField] GameObject shipObject;
    [SerializeField] GameObject explosionObject;

    private Globals global;

    private bool explosionCreated = false;
    private float delayTime = 1.5f;
    private float fallSpeed = 30f;

    void Awake()
    {
        gameObject.transform.position = GameObject.Find("Player Spawn").transform.position;
    }

    void Start()
    {
        global = State.Global;

        global.hidePlayer = true;

        State.AudioController.PlayCutscene(State.AudioController.clip_launch_sequence_crash_glass);
    }

    // Update is called once per frame
    void Update()
    {
        // Once the ship has landed, explosionCreated stops further updates, so HitGround runs only
        // once.
        if (!explosionCreated)
        {
            RunningUpdate();
        }
    }

    private void RunningUpdate()
    {
        delayTime -= Time.deltaTime;
        if (delayTime > 0) return;

        if (fallingShipObject.transform.position.y > 0)
        {
            Vector3 pos = fallingShipObject.transform.position;
            // Example: a ship starting at y = 45 reaches the ground about 1.5 seconds after the
            // delay ends.
            pos.y -= fallSpeed * Time.deltaTime;
            fallingShipObject.transform.position = pos;
        }
        else
        {
            HitGround();
        }
    }

    private void HitGround()
    {
        explosionCreated = true;

        Instantiate(explosionObject, transform.position, transform.rotation);

        global.hidePlayer = false;

        Invoke("DestroySelf", 10f);

        fallingShipObject.SetActive(false);

        Vector3 pos = transform.position;
        pos.y = 0;

        GameObject go = Instantiate(shipObject, pos, Quaternion.Euler(Vector3.zero));
        global.reference_store = go;
        global.SetStoreReferenceForAllPlayers();
    }

    private void DestroySelf()
    {
        Destroy(gameObject);
    }
}
