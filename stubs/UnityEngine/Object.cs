// Stand-in for the Unity engine (own code, not Unity's): objects, game objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed, dying;

        [JsonIgnore]
        public string name { get; set; }

        // As in Unity, a destroyed object compares equal to null
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = a is not null && !a.destroyed, aliveB = b is not null && !b.destroyed;
            return aliveA || aliveB ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object =>
            (T)(Object)Engine.Clone(original as GameObject, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Clone(original as GameObject, null, false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            (T)(Object)Engine.Clone(original as GameObject, parent);

        public static void Destroy(Object obj)
        {
            if (obj is null || obj.dying) return;
            obj.dying = true;
            Engine.destroyQueue.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.SceneComponents().OfType<T>().FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Engine.SceneComponents().Where(type.IsInstanceOfType).ToArray();
            Object[] result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; }
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t is not null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found is not null) return found;
            }
            return default;
        }

        /// <summary>
        /// Looks at inactive children too, unlike Unity's GetComponentInChildren, which by default
        /// skips components on inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found is not null) break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        // How the host delivers OnTriggerEnter and other messages
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }

        public static GameObject Find(string name) => Engine.SceneObjects().FirstOrDefault(o => o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects().Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Keeps world position and rotation as Unity does, but not world scale, which
                // Unity also keeps by adjusting localScale.
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                Engine.MarkAsset(gameObject, value is not null && value.gameObject.asset);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            // No parent's localScale enters world positions here, unlike Unity, where a parent's
            // scale stretches its children's offsets.
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so changing it calls no OnEnable or OnDisable, unlike
        /// Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, time, -1));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation(this, methodName, time, repeatRate));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        // Runs to the first yield at once, then one step a frame
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine, frame = Engine.frame };
            if (routine.MoveNext()) Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
    }

    public class AsyncOperation
    {
        internal volatile bool done;
        public bool isDone => done;
    }
}
