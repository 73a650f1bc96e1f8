/*
 * Map picker in the hub. Start collects the unlocked maps from the Maps resources, skipping ID -1,
 * and closes the picker; at least one unlocked map is needed because maps[0] is read. Open freezes
 * players and shows the picker at the first map. NextMap and PreviousMap step through the list
 * without wrapping and manage the arrows and planet cursor, and SelectMap hands the chosen planet
 * to State and starts a fade to the map's scene. Update keeps selectedPlanetPosition on the
 * selected map's planet.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class script_mapSelect : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text_map_name;
    [SerializeField] private TextMeshProUGUI text_map_description;
    [SerializeField] private GameObject map_object;
    [SerializeField] private Image img_thumbnail;
    [SerializeField] private Transform[] planetPositions;
    [SerializeField] private GameObject[] planetCursors;

    [SerializeField] private GameObject leftArrow;
    [SerializeField] private GameObject rightArrow;
    [SerializeField] private script_mapSelect_arrowHighlight leftArrowHighlight;
    [SerializeField] private script_mapSelect_arrowHighlight rightArrowHighlight;

    private Globals global;
    [HideInInspector] public int index;
    [HideInInspector] public MapType[] maps;
    [HideInInspector] public MapType selectedMap;
    [HideInInspector] public Vector3 selectedPlanetPosition;

    void Start()
    {
        global = State.Global;

        MapType[] allMaps = Resources.LoadAll<MapType>("Maps");
        GameSave save = global.saveManager.CurrentSave();
        bool[] mapUnlocks = save.mapsUnlocked;

        List<MapType> mapList = new List<MapType>();

        foreach (MapType map in allMaps)
        {
            if (map.mapID == -1) 
                continue;

            // mapID indexes the save's mapsUnlocked array, so every ID other than -1 must fall
            // inside it.
            if (mapUnlocks[map.mapID] == true)
                mapList.Add(map);
        }
            
        maps = mapList.ToArray();
        selectedMap = maps[0];


        leftArrow.SetActive(false);
        if (maps.Length == 1)
            rightArrow.SetActive(false);

        // Calling Close here also resets the shared flags hub_mapSelect_open and freezePlayers to
        // false.
        Close();

        DeactivateAllCursors();
    }

    void Update()
    {
        selectedPlanetPosition = planetPositions[selectedMap.planetID].position;
    }

    public void Open()
    {
        index = 0;
        selectedMap = maps[index];
        leftArrow.SetActive(false);
        rightArrow.SetActive(maps.Length != 1);

        global.hub_mapSelect_open = true;

        UpdateElements();
        global.freezePlayers = true;
        map_object.SetActive(true);

        DeactivateAllCursors();
        planetCursors[selectedMap.planetID].SetActive(true);
    }

    public void Close()
    {
        index = 0;
        selectedMap = maps[index];

        global.hub_mapSelect_open = false;

        UpdateElements();
        global.freezePlayers = false;
        map_object.SetActive(false);
    }

    public void NextMap()
    {
        rightArrowHighlight.Activate();

        DeactivateAllCursors();

        // Clamp stops at the last map instead of wrapping: with three maps, index 2 stays 2.
        index = Mathf.Clamp(index + 1, 0, maps.Length - 1);
        selectedMap = maps[index];

        planetCursors[selectedMap.planetID].SetActive(true);
        // The cursor's rotation is the map's own cursorRotation added to the planet anchor's Euler
        // angles.
        planetCursors[selectedMap.planetID].transform.rotation = 
            Quaternion.Euler(selectedMap.cursorRotation + planetPositions[selectedMap.planetID].rotation.eulerAngles);
        selectedPlanetPosition = planetPositions[selectedMap.planetID].position;

        // After a step right, the left arrow is shown whenever there is more than one map, and the
        // right arrow is hidden on the last map.
        if (maps.Length != 1) leftArrow.SetActive(true);
        if (index == maps.Length - 1) rightArrow.SetActive(false);
        else rightArrow.SetActive(true);

        UpdateElements();
    }

    public void PreviousMap()
    {
        leftArrowHighlight.Activate();

        DeactivateAllCursors();

        index = Mathf.Clamp(index - 1, 0, maps.Length - 1);
        selectedMap = maps[index];

        planetCursors[selectedMap.planetID].SetActive(true);
        planetCursors[selectedMap.planetID].transform.rotation =
            Quaternion.Euler(selectedMap.cursorRotation + planetPositions[selectedMap.planetID].rotation.eulerAngles);
        selectedPlanetPosition = planetPositions[selectedMap.planetID].position;

        if (maps.Length != 1) rightArrow.SetActive(true);
        if (index == 0) leftArrow.SetActive(false);
        else leftArrow.SetActive(true);

        UpdateElements();
    }

    public void SelectMap()
    {
        // script_launchSequence reads State.PlanetID and State.PlanetRotation to set up its
        // planet.
        State.PlanetID = selectedMap.planetID;
        State.PlanetRotation = selectedMap.planetRotation.eulerAngles;
        global.fadeToBlack_whereTo = selectedMap.mapSceneName;
        global.FadeToBlack();
    }

    private void DeactivateAllCursors()
    {
        foreach (GameObject go in planetCursors)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// The texts and thumbnail come from maps[index], which must stay in step with selectedMap.
    /// </summary>
    private void UpdateElements()
    {
        MapType map = maps[index];

        text_map_name.text = map.mapName;
        text_map_description.text = map.mapDescription;
        img_thumbnail.sprite = map.thumbnail;
    }
}
