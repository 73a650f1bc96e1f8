using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Engine;

public class HubTests : GameTest
{
    static HeroType Bandoleer => Resources.LoadAll<HeroType>("Heroes")[0];

    [Fact]
    public void HeroSelect_ShowsHeroesAndCostumes_WrapsAround_AndSelectsOnlyUnlocked()
    {
        var globals = MakeGlobals();
        var menu = Wire(Make<script_hub_heroSelect>("Hero Select"));
        Step(0.1f);
        globals.hub_heroSelectOpen[0] = true;
        menu.UpdateUnlocks();
        menu.NextCostume();
        menu.PreviousCostume();
        Assert.Equal(("Bandoleer", "Default", "Rank I", "0/350"),
            (Text(menu, "text_heroName"), Text(menu, "text_costumeName"), Text(menu, "text_rank"), Text(menu, "text_rankNumbers")));

        menu.NextHero();
        Assert.Equal(("LOCKED", "Hero Locked"), (Text(menu, "text_heroName"), Text(menu, "text_rank")));
        menu.Select();
        Assert.True(State.ActivePlayers[0].hero == null && globals.playerInfo[0].hero == null && globals.hub_heroSelectOpen[0]);

        menu.NextHero();
        Assert.Equal("Bandoleer", Text(menu, "text_heroName"));
        menu.PreviousHero();
        Assert.Equal("LOCKED", Text(menu, "text_heroName"));
        menu.PreviousHero();
        menu.PreviousCostume();
        Assert.Equal("LOCKED", Text(menu, "text_costumeName"));
        menu.NextCostume();
        Assert.Equal("Default", Text(menu, "text_costumeName"));

        menu.Select();
        var player = State.ActivePlayers[0];
        Assert.Equal(("Bandoleer", "Default"), (player.hero.name, player.costume.costumeName));
        Assert.True(globals.playerInfo[0].hero == player.hero && globals.playerInfo[0].costume == player.costume && !globals.hub_heroSelectOpen[0]);
    }

    static script_mapSelect MakeMapSelect()
    {
        var select = Wire(Make<script_mapSelect>("Map Select"));
        Set(select, "map_object", new GameObject("Map"));
        Set(select, "planetPositions", new[] { new GameObject("Planet 1").transform, new GameObject("Planet 2").transform });
        Set(select, "planetCursors", new[] { new GameObject("Cursor 1"), new GameObject("Cursor 2") });
        Set(select, "leftArrow", new GameObject("Left Arrow"));
        Set(select, "rightArrow", new GameObject("Right Arrow"));
        Set(select, "leftArrowHighlight", Wire(Make<script_mapSelect_arrowHighlight>()));
        Set(select, "rightArrowHighlight", Wire(Make<script_mapSelect_arrowHighlight>()));
        Step(0.1f);
        return select;
    }

    [Fact]
    public void MapSelect_ListsOnlyUnlockedMaps_OpensOnTheFirst_StopsAtTheEnds_AndLoadsTheSelectedMap()
    {
        var globals = MakeGlobals();
        var blank = MakeMapSelect();
        Assert.Equal(new[] { "Map 1" }, System.Array.ConvertAll(blank.maps, m => m.mapName));
        Assert.False(Get<GameObject>(blank, "rightArrow").activeSelf);
        var save = globals.saveManager.CurrentSave();
        save.mapsUnlocked[1] = true;
        globals.saveManager.SaveGame(save);
        var select = MakeMapSelect();
        GameObject left = Get<GameObject>(select, "leftArrow"), right = Get<GameObject>(select, "rightArrow");

        select.Open();
        Assert.Equal(("Map 1", "The first planet."), (Text(select, "text_map_name"), Text(select, "text_map_description")));
        Assert.True(globals.hub_mapSelect_open && globals.freezePlayers);
        select.PreviousMap();
        Assert.Equal((0, false, true), (select.index, left.activeSelf, right.activeSelf));
        select.NextMap();
        select.NextMap();
        Assert.Equal((1, true, false), (select.index, left.activeSelf, right.activeSelf));
        Assert.Equal("Map 2", Text(select, "text_map_name"));
        var highlight = Get<Image>(Get<script_mapSelect_arrowHighlight>(select, "rightArrowHighlight"), "img");
        Step(0.1f);
        Assert.InRange(highlight.color.a, 0.01f, 0.99f);
        Run(1);
        Assert.True(highlight.color.a <= 0);

        select.SelectMap();
        Assert.Equal((1, 90f, "Map 2"), (State.PlanetID, System.MathF.Round(State.PlanetRotation.y), SceneManager.GetActiveScene().name));
        select.Close();
        Assert.False(globals.hub_mapSelect_open || globals.freezePlayers);
        select.Open();
        Assert.True(!left.activeSelf && right.activeSelf && GameObject.Find("Cursor 2") == null);
    }

    EndOfRound MakeEndOfRound(script_hub_heroSelect menu)
    {
        State.Global.hub_heroSelectMenu = new[] { menu };
        var screen = Inactive<EndOfRound>("End Of Round");
        screen.gameObject.AddComponent<Animator>();
        Wire(screen);
        Set(screen, "tran_player_item_parent", new GameObject("Player Items").transform);
        Set(screen, "obj_player_item", Wire(Prefab("Player Item").AddComponent<EndOfRoundPlayerItem>()).gameObject);
        screen.gameObject.SetActive(true);
        Step(0.1f);
        return screen;
    }

    [Fact]
    public void EndOfRound_CountsThePoolUp_HandsItToTheHero_ShowsEachUnlock_AndWithNoPoolOnlyRefreshesTheMenus()
    {
        State.ActivePlayers.Add(new ActivePlayer { hero = Bandoleer });
        State.ActivePlayers.Add(new ActivePlayer { hero = Bandoleer });
        State.ExperiencePool = 3200;
        MakeGlobals();
        var menu = Wire(Make<script_hub_heroSelect>());
        var screen = MakeEndOfRound(menu);
        Assert.Single(Object.FindObjectsOfType(typeof(EndOfRoundPlayerItem)));

        screen.StartExperienceCounter();
        Run(4);
        Assert.Equal("3200 XP", Text(screen, "text_experience_counter"));
        screen.StartGivingExperience();
        Run(12);
        var save = new SaveManager().CurrentSave();
        Assert.Equal((4, 3199f, 0f), (save.heroRank[0], System.MathF.Floor(save.heroExperience[0]), State.ExperiencePool));
        Assert.Equal(new[] { true, true, true, false }, save.costumeList[..4]);
        menu.NextCostume();
        Assert.Equal(("Rank IV", "Bandoleer Costume 1"), (Text(menu, "text_rank"), Text(menu, "text_costumeName")));

        var anim = screen.GetComponent<Animator>();
        screen.DisplayNextUnlock();
        Assert.Equal("Bandoleer unlocked a new costume!", Text(screen, "text_popup"));
        Press("Submit");
        Step(0.1f);
        Assert.Equal(0, anim.speed);
        Press("Submit");
        Step(0.1f);
        Assert.Equal(1, anim.speed);

        var refreshed = Wire(Make<script_hub_heroSelect>());
        Assert.True(MakeEndOfRound(refreshed) == null);
        refreshed.NextCostume();
        Assert.Equal("Bandoleer Costume 1", Text(refreshed, "text_costumeName"));
    }

    [Fact]
    public void PlayerItem_ShowsRankProgress_AndMaxAtRankTen()
    {
        var item = Wire(Make<EndOfRoundPlayerItem>());
        item.hero = Bandoleer;
        item.UpdateValues(new GameSave { heroRank = new[] { 3 }, heroExperience = new[] { 2175f } });
        Assert.Equal(("III", "IV", 0.5f), (item.text_prev_rank.text, item.text_next_rank.text, item.slider.value));
        item.UpdateValues(new GameSave { heroRank = new[] { 10 }, heroExperience = new[] { 50000f } });
        Assert.Equal(("MAX", "MAX", 1f), (item.text_prev_rank.text, item.text_next_rank.text, item.slider.value));
    }
}
