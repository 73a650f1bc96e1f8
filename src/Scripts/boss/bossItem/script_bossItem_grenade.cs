using UnityEngine;

public class script_bossItem_grenade : MonoBehaviour
{
    [SerializeField] GameObject explosionObject;
    [SerializeField] GameObject groundIndicatorReference;
    
    GameObject groundIndicator;

    float ySpeed;
    float forwardSpeed;
    [SerializeField] float damage = 1;
    float yDecay = 3;
    float forwardDecay = 0.3f;
    float hitRange = 1.5f;
    Vector3 direction;
    Globals global;

    void Awake () {
        // Random launch: upward speed 1 to 2, forward speed 1 to 1.5. Each ground-plane component
        // of direction falls within plus or minus forwardSpeed.
        ySpeed = Random.Range(1.0f,2.0f); 
        forwardSpeed = Random.Range(1.0f,1.5f);
        direction = new Vector3(Random.Range(-forwardSpeed,forwardSpeed),0,Random.Range(-forwardSpeed,forwardSpeed));
        global = FindObjectOfType<Globals>();

        groundIndicator = Instantiate(groundIndicatorReference);
    }


    // Update is called once per frame
    void Update()
    {
        float speedMultiplier = 2;

        //calculate speed and add it to the location
        Vector3 locationChange = direction * forwardSpeed;
        locationChange.y = ySpeed;
        // Scaled here and again on the next line, so the net factor is 4: a ySpeed of 1.5 moves 6
        // units per second upward.
        locationChange *= speedMultiplier;
        transform.position += locationChange * Time.deltaTime * speedMultiplier;

        //decay
        forwardSpeed -= forwardDecay * Time.deltaTime;
        // Vertical speed falls by 3 per second and may go negative, which brings the grenade down.
        // Forward speed is clamped at zero instead.
        ySpeed -= yDecay * Time.deltaTime;

        //clamp
        if (forwardSpeed < 0) {
            forwardSpeed = 0;
        }

        //update indicator location
        groundIndicator.transform.position = new Vector3(transform.position.x,0.01f,transform.position.z);

        //check if exploded
        if (transform.position.y <= 0) {
            // Explodes on reaching ground height, or earlier on touching a Wall trigger.
            Explode();
        }
    }

    void OnTriggerEnter (Collider other) {
        if (other.tag == "Wall") {
           Explode();
        }
    }

    //blow everything up
    void Explode () {

        //reference at effects script to determine damage
        Instantiate(explosionObject,gameObject.transform.position,gameObject.transform.rotation).GetComponent<script_explosion>().damage = damage;

        //update global
        for (int i = 0 ; i < global.playerCount ; i++ ) {

            //only go over alive players
            if (global.playerInfo[i].alive) {

                //if close to the instantiated explosion hit them :)
                if (Vector3.Distance(transform.position,global.players[i].transform.position) <= hitRange) {
                    // The range is measured from this grenade to each player. players and
                    // playerInfo must share the same index per player.
                    hitPlayerID(i);
                }
            }
        }

        Destroy(groundIndicator);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Damage goes straight off playerInfo health; nothing here clamps it or checks for death.
    /// </summary>
    void hitPlayerID(int playerID) {
        State.AudioController.PlaySfx(State.AudioController.clip_player_hit);

        //camera shake
        global.addCameraShake(1);

        //animation and health
        global.players[playerID].hitTime = global.player_hitTimeMax;
        global.playerInfo[playerID].health -= damage;

        //make future rounds imperfect
        global.flawlessRound = false;
    }


}
