/*
 * Holds game-wide state in two places. The static State class is filled by various Awake and Start
 * methods, such as the save template, UI colours and the store UI. The Globals component registers
 * itself as State.Global in Awake and builds one PlayerInfo per active player from the starting
 * stats. Its Start then puts every player controller in the scene into an array by playerID, which
 * relies on Awake having set playerCount first. The remaining methods are small hooks for camera
 * shake, post-processing, slow motion, store references and changing scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public static class State {
    public static GameSave BlankSave;
    public static Globals Global;
    public static AudioController AudioController;
    public static InputController InputController;
    public static float ExperiencePool;
    /// <summary>
    /// SaveManager writes this into every blank save; a stored save with a version below
    /// LastVersionToResetSave is replaced.
    /// </summary>
    public static int Version = 1;

    //Cleans the save, removes old save variables
    public static int LastVersionToResetSave = 1;


    [HideInInspector]
    public static int PlanetID;
    [HideInInspector]
    public static Vector3 PlanetRotation;
    public static int DebugQueuedScene;
    public static script_debug Debugger;

    public static int[] LevelUpRequirements = new int[] { 0, 350, 1250, 3100, 5875, 9750, 15000, 21000, 28750, 38000, 50000 };
    public static List<ActivePlayer> ActivePlayers = new List<ActivePlayer>();
    public static bool Blur = false;

    // Starting Stats
    public static float StartingHealth = 20;
    public static float StartingSpeed = 3.5f;
    public static float StartingCash = 150;

    // Popups
    public static List<Popup> QueuedPopups = new List<Popup>();

    [Header("UI")]
    public static GameObject StoreUI;

    [Header("UI Colors")]
    public static UiColorSet UiPrimary;
    public static UiColorSet UiSecondary;
    public static UiColorSet UiWarning;
    public static StoreColorSet[] StoreColorSets;

    public static script_storeDisplay[] IndividualStoreUI = new script_storeDisplay[4];
    public static Color[] ElementalColors;
}

public class Globals : MonoBehaviour
{
    [HideInInspector] public SaveManager saveManager;
    [HideInInspector] public PlayerInfo[] playerInfo;
    [HideInInspector] public int playerCount;
    [HideInInspector] public script_playerController[] players;

    [Header("Bomb")]
    public bool bombExists;
    public bool bombHeld;
    public GameObject bombObject;
    public GameObject playerHoldingBomb;
    public Vector3 bombLocation;

    [Header("Camera")]
    public float camera_cameraShake;
    public bool camera_enableScreenShakeFromGuns;

    [Header("Players")]
    public float player_hitTimeMax;
    public bool flawlessRound = true;
    public bool hidePlayer;
    public bool freezePlayers;

    [Header("Round")]
    public bool intermission;
    public bool launchSequence_playing = true;
    public GameObject reference_store;

    [Header("Hub")]
    public bool[] hub_heroSelectOpen = new bool[4];
    public script_hub_heroSelect[] hub_heroSelectMenu;
    public bool hub_mapSelect_open;
    public string fadeToBlack_whereTo;

    [SerializeField] private GameObject globalVolumeObject;

    void Awake()
    {
        State.Global = this;
        saveManager = GetComponent<SaveManager>();

        // If no player has been registered yet, one default ActivePlayer is added, so the loop
        // below always builds at least one PlayerInfo.
        if (State.ActivePlayers.Count == 0)
        {
            State.ActivePlayers.Add(new ActivePlayer());
        }

        playerCount = State.ActivePlayers.Count;
        // playerInfo is rebuilt on every Awake, so health, speed and cash go back to their
        // starting values whenever a scene with Globals loads.
        playerInfo = new PlayerInfo[playerCount];
        for (int i = 0; i < playerCount; i++)
        {
            playerInfo[i] = new PlayerInfo();
            playerInfo[i].hero = State.ActivePlayers[i].hero;
            playerInfo[i].costume = State.ActivePlayers[i].costume;
            playerInfo[i].alive = true;
            playerInfo[i].health = State.StartingHealth;
            playerInfo[i].speed = State.StartingSpeed;
            playerInfo[i].cash = State.StartingCash;
        }
    }

    void Start()
    {
        players = new script_playerController[playerCount];
        // Each controller's playerID must lie in 0 to playerCount - 1: with 2 players, IDs 0 and 1
        // fit, and an ID of 2 throws IndexOutOfRangeException.
        foreach (script_playerController player in FindObjectsOfType(typeof(script_playerController)))
        {
            players[player.playerID] = player;
        }
    }

    public void addCameraShake(float amount)
    {
        // Shake only accumulates here; nothing in this class lowers it again.
        camera_cameraShake += amount;
    }

    public void ActivatePostProcessing(bool active)
    {
        globalVolumeObject.SetActive(active);
    }

    public void activateSlowMotion()
    {
        // A timeScale of 0.25 makes Time.deltaTime, and so all scaled movement and timers, run at
        // a quarter of normal speed until deactivateSlowMotion sets it back to 1.
        Time.timeScale = 0.25f;
    }

    public void deactivateSlowMotion()
    {
        Time.timeScale = 1;
    }

    public void SetStoreReferenceForAllPlayers()
    {
        // Uses the array filled in Start, so call it only after Start has run and after
        // reference_store has been set.
        foreach (script_playerController player in players)
        {
            player.reference_store = reference_store;
        }
    }

    public void FadeToBlack()
    {
        // Loads the scene named in fadeToBlack_whereTo at once, with no transition of its own;
        // that name must be set before the call.
        SceneManager.LoadScene(fadeToBlack_whereTo);
    }
}
