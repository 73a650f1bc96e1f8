using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HubTests : GameTest
{
    static HeroType Bandoleer => Resources.LoadAll<HeroType>("Heroes")[0];

    [Fact]
    public void HeroSelect_ShowsHeroesAndCostumes_WrapsAround_AndSelectsOnlyUnlocked()
    {
        Globals globals = MakeGlobals();
        script_hub_heroSelect menu = Wire(Make<script_hub_heroSelect>("Hero Select"));
        Engine.Step(0.1f);
        globals.hub_heroSelectOpen[0] = true;
        menu.UpdateUnlocks();
        menu.NextCostume();
        menu.PreviousCostume();
        Assert.Equal(("Bandoleer", "Default", "Rank I", "0/350"),
            (Text(menu, "text_heroName"), Text(menu, "text_costumeName"), Text(menu, "text_rank"), Text(menu, "text_rankNumbers")));

        menu.NextHero();
        Assert.Equal(("LOCKED", "Hero Locked"), (Text(menu, "text_heroName"), Text(menu, "text_rank")));
        menu.Select();
        Assert.Null(State.ActivePlayers[0].hero);
        Assert.Null(globals.playerInfo[0].hero);
        Assert.True(globals.hub_heroSelectOpen[0]);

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
        Assert.Equal("Bandoleer", State.ActivePlayers[0].hero.name);
        Assert.Equal("Default", State.ActivePlayers[0].costume.costumeName);
        Assert.Same(State.ActivePlayers[0].hero, globals.playerInfo[0].hero);
        Assert.Same(State.ActivePlayers[0].costume, globals.playerInfo[0].costume);
        Assert.False(globals.hub_heroSelectOpen[0]);
    }

    static script_mapSelect MakeMapSelect()
    {
        script_mapSelect select = Wire(Make<script_mapSelect>("Map Select"));
        Engine.Set(select, "map_object", new GameObject("Map"));
        Engine.Set(select, "planetPositions", new[] { new GameObject("Planet 1").transform, new GameObject("Planet 2").transform });
        Engine.Set(select, "planetCursors", new[] { new GameObject("Cursor 1"), new GameObject("Cursor 2") });
        Engine.Set(select, "leftArrow", new GameObject("Left Arrow"));
        Engine.Set(select, "rightArrow", new GameObject("Right Arrow"));
        Engine.Set(select, "leftArrowHighlight", Wire(Make<script_mapSelect_arrowHighlight>()));
        Engine.Set(select, "rightArrowHighlight", Wire(Make<script_mapSelect_arrowHighlight>()));
        Engine.Step(0.1f);
        return select;
    }

    [Fact]
    public void MapSelect_OpensOnTheFirstMap_StopsAtTheEnds_AndLoadsTheSelectedMap()
    {
        Globals globals = MakeGlobals();
        GameSave save = globals.saveManager.CurrentSave();
        save.mapsUnlocked[1] = true;
        globals.saveManager.SaveGame(save);
        script_mapSelect select = MakeMapSelect();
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

        Image highlight = Get<Image>(Get<script_mapSelect_arrowHighlight>(select, "rightArrowHighlight"), "img");
        Engine.Step(0.1f);
        Assert.InRange(highlight.color.a, 0.01f, 0.99f);
        Run(1);
        Assert.True(highlight.color.a <= 0);

        select.SelectMap();
        Assert.Equal(1, State.PlanetID);
        Assert.Equal(90, State.PlanetRotation.y, 2);
        Assert.Equal("Map 2", SceneManager.GetActiveScene().name);
        select.Close();
        Assert.False(globals.hub_mapSelect_open || globals.freezePlayers);
    }

    [Fact]
    public void MapSelect_ListsOnlyUnlockedMaps()
    {
        MakeGlobals();
        script_mapSelect select = MakeMapSelect();
        Assert.Equal(new[] { "Map 1" }, System.Array.ConvertAll(select.maps, m => m.mapName));
        Assert.False(Get<GameObject>(select, "rightArrow").activeSelf);
    }

    EndOfRound MakeEndOfRound(script_hub_heroSelect menu)
    {
        State.Global.hub_heroSelectMenu = new[] { menu };
        EndOfRound screen = Inactive<EndOfRound>("End Of Round");
        screen.gameObject.AddComponent<Animator>();
        Wire(screen);
        Engine.Set(screen, "tran_player_item_parent", new GameObject("Player Items").transform);
        Engine.Set(screen, "obj_player_item", Wire(Prefab("Player Item").AddComponent<EndOfRoundPlayerItem>()).gameObject);
        screen.gameObject.SetActive(true);
        Engine.Step(0.1f);
        return screen;
    }

    [Fact]
    public void EndOfRound_CountsThePoolUp_HandsItToTheHero_AndShowsEachUnlock()
    {
        State.ActivePlayers.Add(new ActivePlayer { hero = Bandoleer });
        State.ActivePlayers.Add(new ActivePlayer { hero = Bandoleer });
        State.ExperiencePool = 3200;
        MakeGlobals();
        script_hub_heroSelect menu = Wire(Make<script_hub_heroSelect>());
        EndOfRound screen = MakeEndOfRound(menu);
        Assert.Single(Object.FindObjectsOfType(typeof(EndOfRoundPlayerItem)));

        screen.StartExperienceCounter();
        Run(4, 0.1f);
        Assert.Equal("3200 XP", Text(screen, "text_experience_counter"));
        screen.StartGivingExperience();
        Run(12, 0.1f);
        GameSave save = new SaveManager().CurrentSave();
        Assert.Equal(4, save.heroRank[0]);
        Assert.InRange(save.heroExperience[0], 3199, 3200);
        Assert.Equal(new[] { true, true, true, false }, save.costumeList[..4]);
        Assert.Equal(0, State.ExperiencePool);
        menu.NextCostume();
        Assert.Equal(("Rank IV", "Bandoleer Costume 1"), (Text(menu, "text_rank"), Text(menu, "text_costumeName")));

        Animator anim = screen.GetComponent<Animator>();
        screen.DisplayNextUnlock();
        Assert.Equal("Bandoleer unlocked a new costume!", Text(screen, "text_popup"));
        Engine.Press("Submit");
        Engine.Step(0.1f);
        Assert.Equal(0, anim.speed);
        Engine.Press("Submit");
        Engine.Step(0.1f);
        Assert.Equal(1, anim.speed);
    }

    [Fact]
    public void EndOfRound_WithNoExperience_OnlyRefreshesTheMenus()
    {
        MakeGlobals();
        script_hub_heroSelect menu = Wire(Make<script_hub_heroSelect>());
        EndOfRound screen = MakeEndOfRound(menu);
        menu.NextHero();
        Assert.Equal("LOCKED", Text(menu, "text_heroName"));
        Assert.True(screen == null);
    }

    [Fact]
    public void PlayerItem_ShowsRankProgress_AndMaxAtRankTen()
    {
        EndOfRoundPlayerItem item = Wire(Make<EndOfRoundPlayerItem>());
        item.hero = Bandoleer;
        item.UpdateValues(new GameSave { heroRank = new[] { 3 }, heroExperience = new[] { 2175f } });
        Assert.Equal(("III", "IV", 0.5f), (item.text_prev_rank.text, item.text_next_rank.text, item.slider.value));
        item.UpdateValues(new GameSave { heroRank = new[] { 10 }, heroExperience = new[] { 50000f } });
        Assert.Equal(("MAX", "MAX", 1f), (item.text_prev_rank.text, item.text_next_rank.text, item.slider.value));
    }
}
