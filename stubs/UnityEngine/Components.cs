// Stand-in for the Unity engine (own code, not Unity's): assets, sound, cameras, rendering and UI as plain data holders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.GetValueOrDefault(name);
    }

    public class Collider : Component { }
    public class Camera : Behaviour { }
    public class Canvas : Behaviour { }

    public class MeshRenderer : Component
    {
        public Material material;
        public Material sharedMaterial => material;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets isPlaying, which stays true from then on, unlike Unity, where it turns false
        /// when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;

        /// <summary>
        /// Does nothing here, unlike Unity, which switches the animator to the named state.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Image : EventSystems.UIBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : EventSystems.UIBehaviour
    {
        public float value;
    }

    public class Text : EventSystems.UIBehaviour
    {
        public string text;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.EventSystems.UIBehaviour
    {
        public string text;
        public UnityEngine.Color color = UnityEngine.Color.white;
    }

    public class TextMeshPro : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
