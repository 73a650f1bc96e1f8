// Stand-in for the Unity engine (own code, not Unity's): time, input, logging, paths, JSON, resources and attributes.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName) => Engine.pressed.Contains(buttonName);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // The build output folder, which holds StreamingAssets and Resources as a built game's data folder does
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        /// <summary>
        /// Settable and equal to dataPath by default, unlike Unity, where it is read-only and names
        /// a per-user folder.
        /// </summary>
        public static string persistentDataPath { get; set; } = dataPath;
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Serializes public fields and public properties but not private serialized fields, unlike
        /// Unity's JsonUtility, which takes serialized fields and no properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public static class Resources
    {
        // Every asset file under Resources/path, by file name
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Application.dataPath, "Resources", path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder).OrderBy(Path.GetFileName, StringComparer.Ordinal).Select(file =>
            {
                T asset = JsonUtility.FromJson<T>(File.ReadAllText(file));
                asset.name = Path.GetFileNameWithoutExtension(file);
                return asset;
            }).ToArray();
        }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // Scenes are not written: loading one records it as the active scene
    public static class SceneManager
    {
        static Scene active;

        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName };
        public static Scene GetActiveScene() => active;
    }
}
