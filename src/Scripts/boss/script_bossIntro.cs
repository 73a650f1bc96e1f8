/*
 * Plays a boss cutscene. Awake moves the object to the origin, starts the cutscene audio, disables
 * every camera and canvas in the scene, turns off post-processing and hides the players, then
 * enables only its own child camera and canvas. AnimationEnd and KillAnimationEnd both enable
 * every camera and canvas again, restore post-processing, show the players and destroy this
 * object. AnimationEnd also spawns the boss and starts round music, and KillAnimationEnd hands
 * over to the spawner's kill handler. bossObject, bossPosition and spawnAIReference must be set by
 * the creator before these end methods run.
 */
using UnityEngine;

public class script_bossIntro : MonoBehaviour
{
    [HideInInspector] public GameObject bossObject;
    [HideInInspector] public Vector3 bossPosition;
    [HideInInspector] public script_spawnAI spawnAIReference;
    [SerializeField] AudioClip cutsceneSound;

    Camera animationCamera;
    Canvas animationCanvas;
    GameObject globalVolumeObject;

    public void Awake()
    {
        // The child camera and canvas sit relative to this object, so resetting it to the origin
        // fixes where the cutscene is viewed from.
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.Euler(Vector3.zero);

        State.AudioController.PlayCutscene (cutsceneSound);

        //turn off cameras and canvases
        Camera[] cameraList = (Camera[])FindObjectsOfType (typeof(Camera));
        Canvas[] canvasList = (Canvas[])FindObjectsOfType (typeof(Canvas));

        //turn off all cameras
        for ( int i = 0 ; i < cameraList.Length ; i++ ) {
                // This also disables this object's own child camera, which is switched back on
                // after the search below.
                cameraList[i].enabled = false;
        }

        //turn off all canvases
        for ( int i = 0 ; i < canvasList.Length ; i++ ) {
                canvasList[i].enabled = false;
        }

        GameObject.Find("Globals").GetComponent<Globals>().ActivatePostProcessing(false);
        FindObjectOfType<Globals>().hidePlayer = true;

        //find cameras and turn them on
        animationCamera = gameObject.GetComponentInChildren<Camera>();
        // Child components are fetched after every camera and canvas has been disabled, and the
        // next lines enable only these.
        animationCanvas = gameObject.GetComponentInChildren<Canvas>();

        animationCanvas.enabled = true;
        animationCamera.enabled = true;
    }

    public void AnimationEnd()
    {
        // The boss takes this object's rotation, which Awake set to identity.
        GameObject spawnedObject = Instantiate(bossObject,bossPosition,transform.rotation);
        spawnAIReference.bossObject = spawnedObject;
        FindObjectOfType<script_musicControl>().PlayRoundMusic();

        //destroy stuff
        Destroy(animationCamera);
        // Only the camera and canvas components are destroyed here; the GameObject itself goes
        // last, with Destroy(gameObject).
        Destroy(animationCanvas);

        //turn on cameras and canvases
        Camera[] cameraList = (Camera[])FindObjectsOfType (typeof(Camera));
        Canvas[] canvasList = (Canvas[])FindObjectsOfType (typeof(Canvas));

        //turn on all cameras
        for ( int i = 0 ; i < cameraList.Length ; i++ ) {
                // Every camera found is enabled, including any that were already off before the
                // cutscene began, since earlier states are not stored.
                cameraList[i].enabled = true;
        }

        //turn on all canvases
        for ( int i = 0 ; i < canvasList.Length ; i++ ) {
                canvasList[i].enabled = true;
        }


        // Undoes the post-processing and player hiding done in Awake.
        GameObject.Find("Globals").GetComponent<Globals>().ActivatePostProcessing(true);
        FindObjectOfType<Globals>().hidePlayer = false;

        // The intro object removes itself once the boss has been spawned.
        Destroy(gameObject);
    }

    //same but slightly differenet stuff at the end
    public void KillAnimationEnd()
    {
        // The spawner's handler runs before the scene's cameras and canvases are turned back on.
        spawnAIReference.BossKilledAnimationEnd();

        //destroy stuff
        Destroy(animationCamera);
        Destroy(animationCanvas);

        //turn on cameras and canvases
        Camera[] cameraList = (Camera[])FindObjectsOfType (typeof(Camera));
        Canvas[] canvasList = (Canvas[])FindObjectsOfType (typeof(Canvas));

        //turn on all cameras
        for ( int i = 0 ; i < cameraList.Length ; i++ ) {
                cameraList[i].enabled = true;
        }

        //turn on all canvases
        for ( int i = 0 ; i < canvasList.Length ; i++ ) {
                canvasList[i].enabled = true;
        }


        GameObject.Find("Globals").GetComponent<Globals>().ActivatePostProcessing(true);
        FindObjectOfType<Globals>().hidePlayer = false;

        Destroy(gameObject);       
    }
}
