/*
 * Launch cutscene. On start it gives the planet the material and rotation stored in State, hides
 * the HUD and main camera, turns off post-processing, hides the player and plays the launch audio.
 * After timeAlive seconds, selfDestroy restores the HUD, camera and post-processing, clears
 * launchSequence_playing, spawns crashObject and removes itself.
 */
using UnityEngine;

public class script_launchSequence : MonoBehaviour
{
    private class PlanetInfo
    {
        public int planetID;
        public Quaternion planetRotation;
    }

    [SerializeField] private float timeAlive;

    [SerializeField] private GameObject crashObject;

    [SerializeField] private GameObject planetObject;
    [SerializeField] private Material[] planetMats;

    private Camera gameCamera;
    private Canvas hud;

    private Globals global;

    void Start()
    {
        global = State.Global;

        // State.PlanetID indexes planetMats, so it must be below planetMats.Length.
        planetObject.GetComponent<MeshRenderer>().material = planetMats[State.PlanetID];
        planetObject.transform.rotation = Quaternion.Euler(State.PlanetRotation);
        hud = GameObject.Find("HUD").GetComponent<Canvas>();
        gameCamera = GameObject.Find("Camera").GetComponent<Camera>();

        hud.enabled = false;
        gameCamera.enabled = false;

        global.ActivatePostProcessing(false);

        global.hidePlayer = true;
        Invoke("selfDestroy", timeAlive);

        State.AudioController.PlayCutscene(State.AudioController.clip_launch_sequence);
    }

    private void selfDestroy()
    {
        hud.enabled = true;
        gameCamera.enabled = true;

        global.ActivatePostProcessing(true);

        global.launchSequence_playing = false;
        Instantiate(crashObject);
        Destroy(gameObject);
    }
}
