// Does the engine's part for the hub scene: builds the hub's objects as its scene holds them, runs frames,
// presses the hub's buttons and prints what the hub shows.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Kept inactive while its components are added and their private fields filled, and switched on
// only once all of them are in place.
GameObject globalsObject = new GameObject("Globals");
globalsObject.SetActive(false);
Globals globals = globalsObject.AddComponent<Globals>();
globalsObject.AddComponent<SaveManager>();
Hold<AudioSource>(globalsObject.AddComponent<AudioController>(), "source_sfx", "source_cutscene");
globalsObject.AddComponent<InputController>();
// Engine.Set fills a field by its name, which reaches private serialized fields that a scene would
// otherwise supply.
Engine.Set(globals, "globalVolumeObject", new GameObject("Global Volume"));
globalsObject.SetActive(true);

script_hub_heroSelect heroSelect = new GameObject("Hero Select P1").AddComponent<script_hub_heroSelect>();
Hold<Image>(heroSelect, "img_selectedHero", "img_nextHero", "img_previousHero", "img_nextCostume", "img_previousCostume",
    "img_previousCostumeHero", "img_nextCostumeHero", "img_selectedCostume", "img_lockedImage", "img_rankProgressBar");
// The four texts are kept in this order for Show, which prints the hero name, costume name, rank
// and rank numbers.
TextMeshProUGUI[] heroTexts = Hold<TextMeshProUGUI>(heroSelect, "text_heroName", "text_costumeName", "text_rank", "text_rankNumbers");
Hold<Slider>(heroSelect, "slider_rankProgress");
// Only one hero select menu, the first player's, is given to the globals.
globals.hub_heroSelectMenu = new[] { heroSelect };

script_mapSelect mapSelect = new GameObject("Map Select").AddComponent<script_mapSelect>();
TextMeshProUGUI[] mapTexts = Hold<TextMeshProUGUI>(mapSelect, "text_map_name", "text_map_description");
Hold<Image>(mapSelect, "img_thumbnail");
Engine.Set(mapSelect, "map_object", new GameObject("Map"));
Engine.Set(mapSelect, "leftArrow", new GameObject("Left Arrow"));
Engine.Set(mapSelect, "rightArrow", new GameObject("Right Arrow"));
// Each arrow highlight gets its own child Image in its img field.
Hold<script_mapSelect_arrowHighlight>(mapSelect, "leftArrowHighlight", "rightArrowHighlight").ToList().ForEach(h => Hold<Image>(h, "img"));
Engine.Set(mapSelect, "planetPositions", new[] { new GameObject("Planet 1").transform, new GameObject("Planet 2").transform });
Engine.Set(mapSelect, "planetCursors", new[] { new GameObject("Cursor 1"), new GameObject("Cursor 2") });

// The end-of-round screen: with no experience waiting it refreshes the hero select menus and goes
GameObject endOfRound = new GameObject("End Of Round");
endOfRound.AddComponent<Animator>();
endOfRound.AddComponent<EndOfRound>();

// One frame runs before any button is pressed.
Engine.Step(0.1f);
heroSelect.NextHero();
Show("next hero");
heroSelect.PreviousHero();
Show("previous hero");
heroSelect.Select();
// Reads the hero and costume that Select left on the first active player.
Console.WriteLine($"selected: {State.ActivePlayers[0].hero.name}, {State.ActivePlayers[0].costume.costumeName}");
mapSelect.Open();
// Another frame runs after Open before the map texts are read.
Engine.Step(0.1f);
Console.WriteLine($"map select: {mapTexts[0].text}, {mapTexts[1].text}");
mapSelect.SelectMap();
// The scene stub only records names passed to LoadScene, so this prints the last one asked for.
Console.WriteLine($"loading scene: {SceneManager.GetActiveScene().name}");

// Prints a button label and then the four hero texts joined by bars, as in "next hero: A | B | C |
// D".
void Show(string button) => Console.WriteLine($"{button}: {string.Join(" | ", heroTexts.Select(t => t.text))}");

// Gives each named field of a behaviour its own child object holding a T
static T[] Hold<T>(MonoBehaviour owner, params string[] fields) where T : Component, new()
{
    // Returns the new components in the order the names were given, so callers can index them, as
    // mapTexts[0] for the map name.
    return fields.Select(field =>
    {
        GameObject child = new GameObject(field);
        child.transform.parent = owner.transform;
        T component = child.AddComponent<T>();
        Engine.Set(owner, field, component);
        return component;
    }).ToArray();
}
