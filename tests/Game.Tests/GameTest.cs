using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene with a fresh save folder
public abstract class GameTest : IDisposable
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    protected readonly string saveFolder = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = saveFolder;
        State.ActivePlayers = new List<ActivePlayer>();
        State.ExperiencePool = 0;
    }

    public void Dispose() => Directory.Delete(saveFolder, true);

    // The scene's "Globals" object
    protected static Globals MakeGlobals()
    {
        GameObject go = new GameObject("Globals");
        go.SetActive(false);
        Globals globals = go.AddComponent<Globals>();
        go.AddComponent<SaveManager>();
        AudioController audio = Wire(go.AddComponent<AudioController>());
        go.AddComponent<InputController>();
        audio.clip_explosion_small = new[] { new AudioClip() };
        audio.clip_explosion_medium = new[] { new AudioClip() };
        Engine.Set(globals, "globalVolumeObject", new GameObject("Global Volume"));
        go.SetActive(true);
        return globals;
    }

    // Gives each empty engine-component field (UI, sound, animation) its own child object, as a scene holds them
    protected static T Wire<T>(T behaviour) where T : MonoBehaviour
    {
        foreach (FieldInfo field in typeof(T).GetFields(All))
        {
            Type type = field.FieldType;
            if (field.GetValue(behaviour) != null || !type.IsSubclassOf(typeof(Behaviour)) || type.Assembly != typeof(Behaviour).Assembly) continue;
            GameObject child = new GameObject(field.Name);
            child.transform.parent = behaviour.transform;
            field.SetValue(behaviour, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(child, null));
        }
        return behaviour;
    }

    protected static T Get<T>(object target, string field) =>
        (T)target.GetType().GetField(field, All).GetValue(target);

    protected static string Text(object target, string field) => Get<TextMeshProUGUI>(target, field).text;

    protected static AudioSource Sfx => Get<AudioSource>(State.AudioController, "source_sfx");
    protected static AudioSource Cutscene => Get<AudioSource>(State.AudioController, "source_cutscene");

    protected static T Make<T>(string name = "Object") where T : Component, new() => new GameObject(name).AddComponent<T>();

    // An inactive object, so that its fields can be set before Awake
    protected static T Inactive<T>(string name = "Object") where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    protected static GameObject Prefab(string name) => Engine.Prefab(new GameObject(name));

    protected static void Run(float seconds, float deltaTime = 0.1f)
    {
        for (float t = 0; t < seconds - 0.0001f; t += deltaTime) Engine.Step(deltaTime);
    }
}
