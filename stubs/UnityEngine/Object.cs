// Stand-in for the Unity engine's object model: objects, components and script messages, with no
// rendering, physics or sound behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene; once destroyed, an object tests false and equals null.
    /// </summary>
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t = 0f) => Host.destroys.Add((obj, Host.clock + t));

        public static T Instantiate<T>(T original) where T : Object
        {
            // Casts the original to GameObject, so passing a component throws InvalidCastException
            // here, while Unity clones the component's whole object and returns the copied
            // component.
            Transform source = ((GameObject)(Object)original).transform;
            return Instantiate(original, source.position, source.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = Host.Clone((GameObject)(Object)original);
            clone.name += "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Host.Enable(clone);
            return (T)(Object)clone;
        }

        public static T FindObjectOfType<T>() where T : Object => Host.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy);

        /// <summary>
        /// Sends OnEnable or OnDisable to the scripts that this turns on or off; the first activation
        /// runs Awake.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
            {
                Host.Enable(this);
            }
            else if (was && !activeInHierarchy)
            {
                Host.Disable(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.owner = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Depth first over this object and its children, active ones only unless includeInactive.
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return default;
            }
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null)
                {
                    break;
                }
                found = child.gameObject.GetComponentInChildren<T>(includeInactive);
            }
            return found;
        }

        /// <summary>
        /// Compares the whole name only, so a slash-separated path matches only an object literally
        /// named that way; Unity reads such a path as a route through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that no object carries gives an empty array here, while Unity throws when the tag
        /// is not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag => owner.tag;
        public bool CompareTag(string tag) => owner.tag == tag;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
    }

    /// <summary>
    /// Positions add up along the parents; rotation and scale do not take part.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it sends no OnEnable or OnDisable, which Unity sends for a script
        /// on an active object.
        /// </summary>
        public bool enabled = true;
    }

    /// <summary>
    /// Base of the game's scripts: the host sends them Awake, OnEnable, Start, Update and the physics
    /// messages by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add(new Host.Call { target = this, method = methodName, due = Host.clock + time, repeat = repeatRate });

        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(c => c.target == this && c.method == methodName);

        /// <summary>
        /// Returns nothing here, where Unity returns a Coroutine handle that StopCoroutine can
        /// take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Step(new Host.Routine { owner = this, body = routine });

        public void StopAllCoroutines() => Host.Stop(r => r.owner == this);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
