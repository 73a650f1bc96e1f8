using UnityEngine;
using Xunit;
using static UnityEngine.Engine;

public class RoundTests : GameTest
{
    /// <summary>
    /// Builds an explosion prefab whose damage box carries script_explosionDamageEnemy. The id 2 is
    /// what the mine test later expects to see copied onto the box as idOfPlayerWhoShotMe.
    /// </summary>
    static GameObject ExplosionPrefab()
    {
        var explosion = Prefab("Explosion").AddComponent<script_explosion>();
        explosion.idOfPlayerWhoShot = 2;
        explosion.collisionBox = Prefab("Damage Box");
        explosion.collisionBox.AddComponent<script_explosionDamageEnemy>();
        return explosion.gameObject;
    }

    static script_playerController Player(int id, Vector3 position)
    {
        var player = Make<script_playerController>("Player");
        player.playerID = id;
        player.transform.position = position;
        return player;
    }

    /// <summary>
    /// Sets both the object name and the tag, so OnTriggerEnter handlers that branch on tag can be
    /// driven by name alone.
    /// </summary>
    static Collider Tagged(string tag)
    {
        var collider = Make<Collider>(tag);
        collider.tag = tag;
        return collider;
    }

    [Fact]
    public void LaunchSequence_HidesTheHud_ShakesItsCamera_ThenTheShipCrashesAndPlacesTheStore()
    {
        (State.PlanetID, State.PlanetRotation) = (1, new Vector3(0, 90, 0));
        var globals = MakeGlobals();
        var volume = Get<GameObject>(globals, "globalVolumeObject");
        var player = Player(0, Vector3.zero);
        var hud = Make<Canvas>("HUD");
        var camera = Make<Camera>("Camera");
        // The spawn point's x and z (3, 4) are where the crashing ship is expected to line up and
        // where the store must finally sit.
        new GameObject("Player Spawn").transform.position = new Vector3(3, 0, 4);
        var ship = Prefab("Crash").AddComponent<script_launchSequence_ship>();
        var falling = new GameObject("Falling Ship");
        falling.transform.parent = ship.transform;
        falling.transform.position = new Vector3(0, 20, 0);
        Set(ship, "fallingShipObject", falling);
        Set(ship, "explosionObject", Prefab("Ship Explosion"));
        Set(ship, "shipObject", Prefab("Store"));
        var launch = Make<script_launchSequence>("Launch");
        var planet = Make<MeshRenderer>("Planet").gameObject;
        Material[] planetMats = { new Material(), new Material() };
        Set(launch, "planetObject", planet);
        Set(launch, "planetMats", planetMats);
        // With timeAlive at 2, the later Run(2.2f) passes the end of the launch sequence.
        Set(launch, "timeAlive", 2f);
        Set(launch, "crashObject", ship.gameObject);
        var launchCamera = Make<script_launchCamera>("Launch Camera");
        Set(launchCamera, "parentPosition", planet.transform);
        Set(launchCamera, "cameraShake", 0.5f);
        State.AudioController.clip_launch_sequence = new AudioClip();

        Step(0.1f);
        // A shake of 0.5 on each axis keeps the camera inside a cube around the planet, whose
        // farthest corner is sqrt(3) × 0.5 ≈ 0.866 away. The lower bound of 0.0001 checks that it
        // moved at all.
        Assert.InRange(Vector3.Distance(launchCamera.transform.position, planet.transform.position), 0.0001f, 0.87f);
        // The planet is expected to show the second material, index 1, matching PlanetID 1.
        Assert.Same(planetMats[1], planet.GetComponent<MeshRenderer>().material);
        Assert.Equal(90, planet.transform.rotation.eulerAngles.y, 2);
        // While the cutscene plays, the HUD, the main camera and the global volume must all be
        // off.
        Assert.False(hud.enabled || camera.enabled || volume.activeSelf);
        Assert.True(globals.hidePlayer && Cutscene.clip == State.AudioController.clip_launch_sequence);
        Run(2.2f);
        Assert.True(hud.enabled && camera.enabled && volume.activeSelf && launch == null && !globals.launchSequence_playing);
        var crashed = GameObject.Find("Crash(Clone)");
        // The falling ship takes the spawn's x and z but keeps its own height of 20, giving (3,
        // 20, 4).
        Assert.Equal(new Vector3(3, 20, 4), Get<GameObject>(crashed.GetComponent<script_launchSequence_ship>(), "fallingShipObject").transform.position);

        // Three more seconds let the ship land: the explosion spawns, the falling ship is gone,
        // and the store is placed at ground level on the spawn.
        Run(3);
        Assert.True(GameObject.Find("Ship Explosion(Clone)") != null && GameObject.Find("Falling Ship") == null);
        var store = GameObject.Find("Store(Clone)");
        Assert.Equal(new Vector3(3, 0, 4), store.transform.position);
        Assert.True(store == globals.reference_store && store == player.reference_store && !globals.hidePlayer);
    }

    /// <summary>
    /// Builds a dropoff tagged "Bomb Dropoff" with one wall renderer, one broken material and a
    /// collider object, so a detonation can swap the material and destroy the collider.
    /// </summary>
    static script_bombDropoff Dropoff(Vector3 position)
    {
        var dropoff = Make<script_bombDropoff>("Dropoff");
        dropoff.tag = "Bomb Dropoff";
        dropoff.transform.position = position;
        dropoff.dropOffMesh = new GameObject("Marker");
        dropoff.wallToChange = new[] { new GameObject("Wall").AddComponent<MeshRenderer>() };
        dropoff.wallBrokenMaterial = new[] { new Material() };
        dropoff.collisionBoxToDestroy = new GameObject("Collider");
        return dropoff;
    }

    [Fact]
    public void Bomb_CountsDown_RidesAboveItsHolder_AndBreaksOnlyNearDropoffs()
    {
        var globals = MakeGlobals();
        State.AudioController.clip_bomb_beep = new AudioClip();
        // The near dropoff lies about 1.1 units from the bomb's ground point and the far one 5
        // units away, so only the near one should be in blast range.
        script_bombDropoff near = Dropoff(new Vector3(1, 0, 0.5f)), far = Dropoff(new Vector3(5, 0, 0));
        // Created inactive so every field below is in place before the bomb's startup code runs on
        // SetActive(true).
        var bomb = Inactive<script_bomb>("Bomb");
        bomb.bombObject = bomb.gameObject;
        bomb.textObject = Make<TMPro.TextMeshPro>("Bomb Text").gameObject;
        bomb.explosionObject = Prefab("Bomb Explosion");
        Set(bomb, "distanceAboveHead", 1f);
        Set(bomb, "bombTimeBeforeExplosion", 3f);
        bomb.transform.position = new Vector3(0, 2, 0);
        bomb.gameObject.SetActive(true);

        Run(1.3f);
        // After 1.3 of 3 seconds, 1.7 remain and the text reads "2", a whole-number countdown.
        Assert.Equal("2", bomb.textObject.GetComponent<TMPro.TextMeshPro>().text);
        Assert.Equal(0.25f, bomb.transform.position.y);
        Assert.True(globals.bombExists && near.dropOffMesh.activeSelf && far.dropOffMesh.activeSelf);
        Assert.Same(State.AudioController.clip_bomb_beep, Sfx.clip);
        globals.bombHeld = true;
        globals.playerHoldingBomb = new GameObject("Holder");
        globals.playerHoldingBomb.transform.position = new Vector3(1, 1, 1);
        Step(0.1f);
        // While held, the bomb sits distanceAboveHead (1) above the holder: (1,1,1) becomes
        // (1,2,1).
        Assert.Equal(new Vector3(1, 2, 1), bomb.transform.position);

        globals.bombHeld = false;
        // Releasing it and running 2 more seconds brings the total to 3.4, past the 3-second fuse.
        Run(2);
        Assert.True(bomb == null && GameObject.Find("Bomb Explosion(Clone)") != null);
        Assert.False(globals.bombExists || globals.bombHeld || near.dropOffMesh.activeSelf || far.dropOffMesh.activeSelf);
        Assert.Same(near.wallBrokenMaterial[0], near.wallToChange[0].material);
        // Only the near dropoff breaks: its wall gets the broken material and its collider is
        // destroyed, while the far one stays untouched.
        Assert.True(near.collisionBoxToDestroy == null && far.wallToChange[0].material == null && far.collisionBoxToDestroy != null);
    }

    [Fact]
    public void Mine_ExplodesOnlyOnAnEnemy_IntoAnExplosionWithAShortLivedDamageBox()
    {
        var globals = MakeGlobals();
        globals.camera_enableScreenShakeFromGuns = true;
        var mine = Make<script_mine>("Mine");
        mine.damage = 7;
        Set(mine, "explosionObject", ExplosionPrefab());
        mine.transform.position = new Vector3(1, 0.5f, 2);
        // A "Player" collider must not set the mine off.
        mine.gameObject.SendMessage("OnTriggerEnter", Tagged("Player"));
        Step(0.1f);
        Assert.False(mine == null);

        mine.gameObject.SendMessage("OnTriggerEnter", Tagged("Enemy"));
        Step(0.1f);
        var explosion = Object.FindObjectOfType<script_explosion>();
        var box = Object.FindObjectOfType<script_explosionDamageEnemy>();
        // With gun screen shake enabled, a mine's explosion sets a camera shake of 1.5.
        Assert.True(mine == null && globals.camera_cameraShake == 1.5f);
        Assert.Same(State.AudioController.clip_explosion_medium[0], Sfx.clip);
        // The damage box takes the mine's damage (7), the prefab's shooter id (2), and the mine's
        // position with y dropped to 0.
        Assert.Equal((7f, 2, new Vector3(1, 0, 2)), (box.damage, box.idOfPlayerWhoShotMe, box.transform.position));
        // By 0.4 s the damage box is gone while the explosion remains, and by 3.2 s the explosion
        // is gone too.
        Run(0.3f);
        Assert.True(box == null && explosion != null);
        Run(2.8f);
        Assert.True(explosion == null);
    }

    [Theory]
    [InlineData(true, false, false, true, 0.2f)]
    [InlineData(false, true, true, true, 0.08f)]
    [InlineData(false, false, false, false, 0f)]
    public void Explosion_ShakesBySize_OnlyWhenEnabled_AndPlaysASmallOrMediumSound(bool mid, bool small, bool tiny, bool shake, float expected)
    {
        var globals = MakeGlobals();
        globals.camera_enableScreenShakeFromGuns = shake;
        var prefab = ExplosionPrefab().GetComponent<script_explosion>();
        Set(prefab, "mid", mid);
        Set(prefab, "small", small);
        Set(prefab, "tinySound", tiny);
        // Instantiating alone must apply the shake and sound, with no time step in between.
        Object.Instantiate(prefab.gameObject);
        Assert.Equal(expected, globals.camera_cameraShake, 4);
        var audio = State.AudioController;
        Assert.Same(tiny ? audio.clip_explosion_small[0] : audio.clip_explosion_medium[0], Sfx.clip);
    }

    /// <summary>
    /// Spawns a grenade at (0, 0.5, 0), carrying damage 3 and its own explosion and
    /// ground-indicator prefabs.
    /// </summary>
    static GameObject Grenade()
    {
        var grenade = Prefab("Grenade").AddComponent<script_bossItem_grenade>();
        Set(grenade, "explosionObject", ExplosionPrefab());
        Set(grenade, "groundIndicatorReference", Prefab("Indicator"));
        Set(grenade, "damage", 3f);
        return Object.Instantiate(grenade.gameObject, new Vector3(0, 0.5f, 0), Quaternion.identity);
    }

    [Fact]
    public void Grenade_ExplodesOnAWallOrTheGround_UnderItsIndicator_HittingOnlyAlivePlayersInRange()
    {
        // Three active players give playerInfo three entries. Player 2 is marked dead below.
        for (int i = 0; i < 3; i++) State.ActivePlayers.Add(new ActivePlayer());
        var globals = MakeGlobals();
        globals.player_hitTimeMax = 0.5f;
        globals.playerInfo[2].alive = false;
        script_playerController[] players = { Player(0, new Vector3(1, 0, 0)), Player(1, new Vector3(3, 0, 0)), Player(2, Vector3.zero) };
        Step(0.1f);

        // The wall hit is at the origin. Player 0, 1 unit away, takes 3 damage (20 to 17) and gets
        // hitTime set to player_hitTimeMax (0.5). Player 1, 3 units away, is out of range, and
        // player 2 is dead, so both are unchanged.
        var grenade = Grenade();
        grenade.SendMessage("OnTriggerEnter", Tagged("Wall"));
        Step(0.1f);
        Assert.Equal(new[] { 17f, 20f, 20f }, System.Array.ConvertAll(globals.playerInfo, p => p.health));
        Assert.Equal(new[] { 0.5f, 0f, 0f }, System.Array.ConvertAll(players, p => p.hitTime));
        // A hit clears flawlessRound, and the grenade sets camera shake to 1.
        Assert.Equal((1f, false), (globals.camera_cameraShake, globals.flawlessRound));
        Assert.Equal(3, Object.FindObjectOfType<script_explosion>().damage);
        Assert.True(grenade == null && GameObject.Find("Indicator(Clone)") == null);

        var flying = Grenade();
        Step(0.1f);
        var position = flying.transform.position;
        // Once in flight, the indicator follows the grenade's x and z at a fixed height of 0.01.
        Assert.Equal(new Vector3(position.x, 0.01f, position.z), GameObject.Find("Indicator(Clone)").transform.position);
        // With no wall hit, the grenade goes off on the ground within 2 seconds and takes its
        // indicator with it.
        Run(2);
        Assert.True(flying == null && GameObject.Find("Indicator(Clone)") == null);
    }

    [Fact]
    public void EnemySpawner_SpawnsBetweenMinAndMaxOfEachType_UnlessTheMapIsFull()
    {
        Make<script_spawnAI>("Spawn AI");
        var enemy = Prefab("Enemy");
        enemy.tag = "Enemy";
        var spawner = Prefab("Boss Spawner").AddComponent<script_bossItem_enemySpawner>();
        // One enemy type with a minimum of 2 and a maximum of 3, and a cap of 5 enemies on the
        // map.
        Set(spawner, "enemyTypes", new[] { enemy });
        Set(spawner, "minCount", new[] { 2 });
        Set(spawner, "maxCount", new[] { 3 });
        Set(spawner, "maxEnemyCount", 5);

        // The spawner acts at once on instantiation, so the enemy count is already in range before
        // any step.
        Object.Instantiate(spawner.gameObject);
        var spawned = GameObject.FindGameObjectsWithTag("Enemy").Length;
        Assert.InRange(spawned, 2, 3);
        Step(0.1f);
        Assert.Null(GameObject.Find("Boss Spawner(Clone)"));
        // Tops the map up to 6 enemies, above the cap of 5. For example, 2 spawned adds 4 more.
        for (int i = spawned; i < 6; i++) Object.Instantiate(enemy);
        Object.Instantiate(spawner.gameObject);
        // A second spawner must add nothing, since the map already holds more than maxEnemyCount.
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void BossIntro_TakesOverTheScreen_SpawnsTheBoss_AndItsKillCutsceneEndsTheFight()
    {
        var globals = MakeGlobals();
        var volume = Get<GameObject>(globals, "globalVolumeObject");
        var camera = Make<Camera>("Camera");
        var hud = Make<Canvas>("HUD");
        var spawnAI = Make<script_spawnAI>("Spawn AI");
        var music = Make<AudioSource>("Music");
        music.gameObject.AddComponent<script_musicControl>();
        var intro = Prefab("Boss Intro").AddComponent<script_bossIntro>();
        Set(intro, "cutsceneSound", new AudioClip());
        Make<Camera>("Cutscene Camera").transform.parent = intro.transform;
        Make<Canvas>("Cutscene Canvas").transform.parent = intro.transform;

        // Instantiating the intro alone must switch the screen over to the cutscene's child camera
        // and play its sound.
        var cutscene = Object.Instantiate(intro.gameObject).GetComponent<script_bossIntro>();
        Assert.False(camera.enabled || hud.enabled || volume.activeSelf);
        Assert.True(cutscene.gameObject.GetComponentInChildren<Camera>().enabled && globals.hidePlayer);
        Assert.Same(Get<AudioClip>(intro, "cutsceneSound"), Cutscene.clip);
        (cutscene.bossObject, cutscene.bossPosition, cutscene.spawnAIReference) = (Prefab("Boss"), new Vector3(1, 0, 2), spawnAI);
        cutscene.AnimationEnd();
        Step(0.1f);
        // AnimationEnd hands the spawned boss to spawnAI at bossPosition, restores the normal
        // screen, starts the music, and removes the intro.
        Assert.Equal(("Boss(Clone)", new Vector3(1, 0, 2)), (spawnAI.bossObject.name, spawnAI.bossObject.transform.position));
        Assert.True(music.isPlaying && camera.enabled && hud.enabled && volume.activeSelf && !globals.hidePlayer && cutscene == null);

        var kill = Object.Instantiate(intro.gameObject).GetComponent<script_bossIntro>();
        kill.spawnAIReference = spawnAI;
        // KillAnimationEnd clears spawnAI's boss and starts the intermission.
        kill.KillAnimationEnd();
        Step(0.1f);
        Assert.Null(spawnAI.bossObject);
        Assert.True(globals.intermission && camera.enabled && hud.enabled && volume.activeSelf && kill == null);
    }

    [Fact]
    public void HealingPickup_HealsItsPlayerUpToStartingHealth_AndIgnoresAnythingElse()
    {
        var globals = MakeGlobals();
        // The trigger collider is a child named "Player Rigidbody" under player 0. The pickup is
        // expected to find its player through that parent.
        Tagged("Player Rigidbody").transform.parent = Player(0, Vector3.zero).transform;
        globals.playerInfo[0].health = 12;
        var pickup = Make<script_healingCollectable>("Pickup");
        pickup.amountHealed = 5;
        // A "Wall" collider must leave health untouched.
        pickup.gameObject.SendMessage("OnTriggerEnter", Tagged("Wall"));
        pickup.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("Player Rigidbody").GetComponent<Collider>());
        Assert.Equal(17, globals.playerInfo[0].health);
        // A second pickup would bring 17 + 5 to 22, but health is capped at the starting 20.
        pickup.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("Player Rigidbody").GetComponent<Collider>());
        Assert.Equal(20, globals.playerInfo[0].health);
        Step(0.1f);
        Assert.True(pickup == null);
    }

    [Fact]
    public void LastMinuteAmmo_IsUnlitOnlyDuringIntermission()
    {
        var globals = MakeGlobals();
        // Created inactive so the materials and mesh are assigned before its startup code picks
        // the lit material.
        var store = Inactive<script_lastMinuteAmmo>("Last Minute Ammo");
        var mesh = Make<MeshRenderer>("Store Mesh");
        (store.storeObject, store.indicator, store.lit, store.unlit) = (mesh.gameObject, new GameObject("Indicator"), new Material(), new Material());
        store.gameObject.SetActive(true);
        Assert.Same(store.lit, mesh.material);
        // The unlit material shows only while intermission is set, and the lit one returns once it
        // is cleared.
        globals.intermission = true;
        Step(0.1f);
        Assert.Same(store.unlit, mesh.material);
        globals.intermission = false;
        Step(0.1f);
        Assert.Same(store.lit, mesh.material);
    }
}
