using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Engine;

public class HudTests : GameTest
{
    [Fact]
    public void UiColors_ArePublished_PanelsRepaintWhenSwitched_AndStoreSetsCompare()
    {
        // The controller starts inactive so that all eight colour fields are set before enabling
        // it publishes them.
        var ui = Inactive<UiController>("UI");
        var set = new UiColorSet
        {
            background = new Color(1, 0, 0, 1), header_text = new Color(0, 1, 0, 1), text = new Color(0, 0, 1, 1),
            background_disabled = new Color(1, 1, 0, 1), text_disabled = new Color(0, 1, 1, 1)
        };
        // Only the third entry is distinct, so a panel that paints from it proves the warning set
        // was chosen and not the first two.
        object[] sets = { new UiColorSet(), new UiColorSet(), set };
        string[] fields = { "primary_color_set", "secondary_color_set", "warning_color_set", "store_color_pistol", "store_color_shotgun", "store_color_smg", "store_color_diy", "store_color_upgrades" };
        // Fields 0 to 2 take the UI sets. Fields 3 to 7 take store sets whose background red
        // equals their index, so the published store order reads back as 3, 4, 5, 6, 7.
        for (int i = 0; i < 8; i++) Set(ui, fields[i], i < 3 ? sets[i] : new StoreColorSet { background = new Color(i, 0, 0, 1) });
        ui.gameObject.SetActive(true);
        var panel = Wire(Make<script_set_ui_color>("Panel"));
        // Id 2 selects the third published set, which is the warning set, `set`.
        Set(panel, "color_set_id", 2);
        Step(0.1f);
        Assert.Equal(sets, new[] { State.UiPrimary, State.UiSecondary, State.UiWarning });
        Assert.Equal(new[] { 3f, 4, 5, 6, 7 }, Array.ConvertAll(State.StoreColorSets, s => s.background.r));

        // Both images take the background colour. The header text and the body text each take
        // their own colour.
        Color[] Painted() => new[] { Get<Image>(panel, "header").color, Get<TextMeshProUGUI>(panel, "header_text").color, Get<Image>(panel, "background").color, Get<TextMeshProUGUI>(panel, "text").color };
        Assert.Equal(new[] { set.background, set.header_text, set.background, set.text }, Painted());
        // In the switched state every image shows background_disabled and every text shows
        // text_disabled.
        panel.SwitchState();
        Assert.Equal(new[] { set.background_disabled, set.text_disabled, set.background_disabled, set.text_disabled }, Painted());
        // SetState(false) brings back the colours the panel started with.
        panel.SetState(false);
        Assert.Equal(new[] { set.background, set.header_text, set.background, set.text }, Painted());

        // This relies on StoreColorSet being copied on assignment. Changing `other` must leave `a`
        // untouched, and equality must take text_disabled into account.
        StoreColorSet a = new StoreColorSet { text = Color.white }, same = a, other = a;
        other.text_disabled = Color.white;
        Assert.True(a == same && !(a != same) && a != other && !(a == other));
    }

    [Fact]
    public void BossHealthbar_ShowsNameColorAndHealth_AndTheWhiteBarEasesAfter()
    {
        var bar = Wire(Make<script_hud_bossHealthbar>("Boss Healthbar"));
        var white = Get<Slider>(bar, "healthBarWhite");
        // The white bar starts full so its easing down towards the red bar's 0.4 can be seen.
        white.value = 1;
        bar.SetBossName("Boss");
        var red = new Color(1, 0, 0, 1);
        bar.SetColor(red);
        bar.UpdateBossHealth(0.4f);
        Assert.Equal(("Boss", red, 0.4f), (Text(bar, "bossNameField"), Get<Image>(bar, "healthBarBackground").color, Get<Slider>(bar, "healthBar").value));
        Step(0.1f);
        // After 0.1 s the white bar must have moved but not yet arrived.
        Assert.InRange(white.value, 0.41f, 0.99f);
        Run(3);
        Assert.Equal(0.4f, white.value, 3);
    }

    [Fact]
    public void HudOverlay_SlowsTheGame_UntilItsAnimationEnds()
    {
        MakeGlobals();
        var overlay = Make<script_hud_overlay>("Overlay");
        overlay.AnimationStartSlow();
        Assert.True(Time.timeScale < 1);
        overlay.AnimationEnd();
        // A frame is stepped because Unity destroys objects at the end of the frame. The destroyed
        // overlay then compares equal to null.
        Step(0.1f);
        Assert.True(Time.timeScale == 1 && overlay == null);
    }

    [Fact]
    public void Notifications_GiveBackTheNewestFirst()
    {
        // The queue is static and shared between tests, so it is emptied first.
        NotificationController.noticeQueue.Clear();
        NotificationController.AddNotice("First", "one");
        NotificationController.AddNotice("Second", "two");
        // GetLastNotice removes what it returns, newest first. After two reads the queue is empty.
        var notice = NotificationController.GetLastNotice();
        Assert.Equal(("Second", "two"), (notice.title, notice.description));
        Assert.Equal("First", NotificationController.GetLastNotice().title);
        Assert.Empty(NotificationController.noticeQueue);
    }

    [Fact]
    public void GlobalAnimatedTextures_StepEachEmissionMapAtItsSpeed_AndWrap()
    {
        var animator = Inactive<script_globalAnimatedTextures>("Animated Textures");
        // The entry type is a private nested type, so it is built and filled by reflection.
        var entryType = typeof(script_globalAnimatedTextures).GetNestedType("materialToAnimate", BindingFlags.NonPublic);
        var list = Array.CreateInstance(entryType, 1);
        list.SetValue(Activator.CreateInstance(entryType), 0);
        var material = new Material();
        Texture[] frames = { new Texture(), new Texture() };
        foreach (var (field, value) in new (string, object)[] { ("material", material), ("emmisionFrames", frames), ("animationSpeed", 2f) })
            entryType.GetField(field).SetValue(list.GetValue(0), value);
        Set(animator, "materialList", list);
        animator.gameObject.SetActive(true);
        // With animationSpeed 2, no texture is set through 0.45 s. The step to 0.6 s sets
        // frames[1], not frames[0]. By 1.2 s the index has wrapped back to frames[0].
        Run(0.45f, 0.15f);
        Assert.Null(material.GetTexture("_EmissionMap"));
        Step(0.15f);
        Assert.Same(frames[1], material.GetTexture("_EmissionMap"));
        Run(0.6f, 0.15f);
        Assert.Same(frames[0], material.GetTexture("_EmissionMap"));
    }

    [Fact]
    public void AnimatedTexture_StartsOnItsFirstFrames_StepsWhatItsTogglesSay_AndHoldsNegativeSpeed()
    {
        var animated = Inactive<script_animatedTexture>("Animated");
        var material = animated.gameObject.AddComponent<MeshRenderer>().material = new Material();
        animated.emmisionAnimated = true;
        animated.animationSpeed = 2;
        animated.emmisionSprites = new[] { new Texture(), new Texture() };
        animated.gameObject.SetActive(true);
        // Unlike the global animator, this one shows its first frame on the first step.
        Step(0.15f);
        Assert.Same(animated.emmisionSprites[0], material.GetTexture("_EmissionMap"));
        Run(0.45f, 0.15f);
        Assert.Same(animated.emmisionSprites[1], material.GetTexture("_EmissionMap"));
        // Only the emission toggle is on, so the base map is never touched.
        Assert.Null(material.GetTexture("_BaseMap"));
        // A negative speed is clamped to 0 and the current frame is held.
        animated.animationSpeed = -1;
        Run(1);
        Assert.Equal(0, animated.animationSpeed);
        Assert.Same(animated.emmisionSprites[1], material.GetTexture("_EmissionMap"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GroundCrack_LiesFlatWithARandomTurnAndScale_AndGoesOnlyWhenSelfDestructing(bool selfDestruct)
    {
        var crack = Make<script_groundCrack>("Crack");
        crack.transform.position = new Vector3(1, 5, 1);
        (crack.minScale, crack.maxScale, crack.selfDestruct, crack.timeBeforeDestroy) = (1, 2, selfDestruct, 1);
        // The crack is spawned at height 5 but must drop to 0.001. A 90° turn about x lays it
        // flat.
        Step(0.1f);
        Assert.Equal(0.001f, crack.transform.position.y);
        Assert.Equal(90, crack.transform.rotation.eulerAngles.x, 2);
        var scale = crack.transform.localScale;
        Assert.InRange(scale.x, 1, 2);
        // Its x and y scale share one random value in 1..2, and z stays 1.
        Assert.Equal((scale.x, 1f), (scale.y, scale.z));
        Run(1.2f);
        Assert.Equal(selfDestruct, crack == null);
    }

    [Fact]
    public void LockRotation_PutsItsLocalRotationBackToZeroEachFrame()
    {
        var locked = Make<script_lockRotation>("Sprite");
        locked.transform.parent = new GameObject("Body").transform;
        locked.transform.localEulerAngles = new Vector3(10, 20, 30);
        // The parent is also turned, but only the local rotation is reset to zero.
        locked.transform.parent.rotation = Quaternion.Euler(0, 45, 0);
        Step(0.1f);
        Assert.Equal(Vector3.zero, locked.transform.localEulerAngles);
    }

    [Fact]
    public void InitializeMaterial_GivesItsMaterialTheTexture_AndGoes()
    {
        // It starts inactive so that mat and texture are set before it runs and removes itself.
        var initializer = Inactive<script_initializeMaterial>("Initializer");
        Material material;
        Texture texture;
        Set(initializer, "mat", material = new Material());
        Set(initializer, "texture", texture = new Texture());
        initializer.gameObject.SetActive(true);
        Step(0.1f);
        Assert.True(material.mainTexture == texture && initializer == null);
    }

    [Fact]
    public void DisplayVersion_ShowsTheVersion()
    {
        var version = Make<TextMeshProUGUI>("Version");
        version.gameObject.AddComponent<DisplayVersion>();
        Step(0.1f);
        Assert.Equal("Version 1", version.text);
    }

    [Fact]
    public void HudReferences_PublishTheStoreUI()
    {
        var hud = Inactive<HudReferences>("HUD");
        GameObject storeUI;
        Set(hud, "store_ui", storeUI = new GameObject("Store UI"));
        hud.gameObject.SetActive(true);
        // No frame is stepped, so the store UI must be published as soon as the object is enabled.
        Assert.Same(storeUI, State.StoreUI);
    }

    [Fact]
    public void GameBreaker_PlaysItsSongAfterTenSeconds_AndShowsItsTextFiveSecondsLater()
    {
        var breaker = Make<script_gameBreaker>("Game Breaker");
        breaker.song = breaker.gameObject.AddComponent<AudioSource>();
        breaker.text = Make<Text>("Text");
        // The song starts at 10 s and the text appears at 15 s. Each check sits 0.1 to 0.2 s
        // either side of these times.
        Run(9.9f);
        Assert.False(breaker.song.isPlaying);
        Run(0.2f);
        Assert.True(breaker.song.isPlaying);
        Run(4.8f);
        Assert.Null(breaker.text.text);
        Run(0.3f);
        Assert.Equal("GET COPSED", breaker.text.text);
    }
}
