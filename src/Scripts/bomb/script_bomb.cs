using UnityEngine;
using TMPro;

//host bomb script passed from player at host location
public class script_bomb : MonoBehaviour
{
    //globals
    Globals global;

    //objects
    public GameObject bombObject;
    public GameObject textObject;

    //ui text
    [HideInInspector] public float timeLeft;
    public GameObject explosionObject;

    [SerializeField] float distanceAboveHead;
    [SerializeField] float bombTimeBeforeExplosion;

    //droppoff stuff
    GameObject[] dropOffSpots;

    void Awake()
    {
        // Needs a scene object named Globals that carries a Globals component, or this throws.
        global = GameObject.Find("Globals").GetComponent<Globals>();
        dropOffSpots = GameObject.FindGameObjectsWithTag("Bomb Dropoff");
        // Beeps once a second, starting at once. The repeat ends only when this object is
        // destroyed.
        InvokeRepeating("makeBeepSound", 0, 1);
    }


    // Start is called before the first frame update
    void Start()
    {
        // Marks the bomb as existing, which is what makes dropoff markers show.
        global.bombExists = true;
        global.bombObject = gameObject;

        timeLeft = bombTimeBeforeExplosion;


    }

    // Update is called once per frame
    void Update()
    {
        // While held, the bomb rides distanceAboveHead above the carrier, so playerHoldingBomb
        // must be set whenever bombHeld is true.
        if (global.bombHeld)
        {
            Vector3 bombPosition = global.playerHoldingBomb.transform.position;
            bombPosition.y += distanceAboveHead;
            bombObject.transform.position = bombPosition;

        }
        else 
        {
            // When loose, the bomb is pinned to height 0.25 whatever its physics does.
            Vector3 bombPosition = bombObject.transform.position;
            bombPosition.y = 0.25f; 
            bombObject.transform.position = bombPosition;
        }

        //update globals for location
        global.bombLocation = bombObject.transform.position;


        //update time
        timeLeft -= Time.deltaTime;



        //height difference when above bomb
        float textHeight = 0.3f;


        //offset location
        Vector3 newLocation = global.bombLocation;
        // The countdown text floats 0.3 above the bomb and shows timeLeft rounded to the nearest
        // second, e.g. 2.6 shows 3 and 0.4 shows 0.
        newLocation.y += textHeight;
        textObject.transform.position = newLocation;

        //change the content
        textObject.GetComponent<TextMeshPro>().text = Mathf.RoundToInt(timeLeft).ToString();


        //check if exploded
        if (timeLeft <= 0) {

            // The flags are cleared and nearby dropoffs are marked before Destroy, while
            // bombObject still holds its final position.
            Instantiate(explosionObject,global.bombLocation,transform.rotation);
            global.bombExists = false; 
            global.bombHeld = false;
            destroyCloseDropoffs();
            Destroy(gameObject);
        }

    }

    /**
     * Plays the beep sound, kind of obvious
     *
     */
    void makeBeepSound () {
        AudioController audioController = State.AudioController;
        audioController.PlaySfx(audioController.clip_bomb_beep);
    }


    /// <summary>
    /// Any dropoff within 1 unit of the bomb counts as hit. Each tagged dropoff must carry
    /// script_bombDropoff.
    /// </summary>
    void destroyCloseDropoffs() {
        for (int i = 0; i < dropOffSpots.Length; i++) {
            if (Vector3.Distance(bombObject.transform.position,dropOffSpots[i].transform.position) <= 1) {
                dropOffSpots[i].GetComponent<script_bombDropoff>().exploded = true;
                dropOffSpots[i].GetComponent<script_bombDropoff>().UpdateMaterial();
            }
        }
    }


}
