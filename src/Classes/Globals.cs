using System.Collections.Generic;
using UnityEngine;


public static class State {
    public static GameSave BlankSave;
    public static Globals Global;
    public static AudioController AudioController;
    public static InputController InputController;
    public static float ExperiencePool;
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
