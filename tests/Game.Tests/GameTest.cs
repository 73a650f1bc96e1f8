using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene, with a fresh save folder and the game's State as a new run has it
public abstract class GameTest : IDisposable
{
    protected readonly string saveFolder = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = saveFolder;
        State.ActivePlayers = new List<ActivePlayer>();
        State.QueuedPopups = new List<Popup>();
        State.ExperiencePool = 0;
    }

    public void Dispose() => Directory.Delete(saveFolder, true);

    protected string SavePath => saveFolder + FileLocations.GameSave;

    // The scene's "Globals" object: Globals, SaveManager, AudioController and InputController, with its sources and clips
    protected static Globals MakeGlobals()
    {
        GameObject go = new GameObject("Globals");
        go.SetActive(false);
        Globals globals = go.AddComponent<Globals>();
        go.AddComponent<SaveManager>();
        AudioController audio = go.AddComponent<AudioController>();
        go.AddComponent<InputController>();
        Engine.Set(audio, "source_sfx", go.AddComponent<AudioSource>());
        Engine.Set(audio, "source_cutscene", go.AddComponent<AudioSource>());
        audio.clip_explosion_small = new[] { new AudioClip() };
        audio.clip_explosion_medium = new[] { new AudioClip() };
        Engine.Set(globals, "globalVolumeObject", new GameObject("Global Volume"));
        go.SetActive(true);
        return globals;
    }

    protected static AudioSource Sfx => State.AudioController.GetComponent<AudioSource>();

    protected static T Make<T>(string name = "Object") where T : Component, new() => new GameObject(name).AddComponent<T>();

    // An inactive object, so that its fields can be set before Awake
    protected static T Inactive<T>(string name = "Object") where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    protected static GameObject Prefab(string name) => Engine.Prefab(new GameObject(name));

    protected static void Run(float seconds, float deltaTime = 0.05f)
    {
        for (float t = 0; t < seconds - 0.0001f; t += deltaTime) Engine.Step(deltaTime);
    }
}
