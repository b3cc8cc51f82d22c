// Stand-in for the Unity engine's player loop and scene loading: the host (the example and the
// tests) gives the build's scenes, loads one and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: the build's scenes, the objects of the loaded scene and the
    /// frame loop.
    /// </summary>
    public static class Host
    {
        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
            public int frame;
            public bool done;
        }

        /// <summary>
        /// The build's scenes in build order: each name with the method that makes and wires its objects.
        /// </summary>
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static int pendingScene = -1;
        internal static float clock;
        static int frame;
        static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IReadOnlyList<GameObject> Objects => objects;
        public static IReadOnlyDictionary<string, string> Prefs => PlayerPrefs.values;

        internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        internal static int IndexOf(string name)
        {
            int index = Scenes.FindIndex(s => s.name == name);
            if (index < 0)
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: no such scene in the build");
            }
            return index;
        }

        public static void Load(string name) => Load(IndexOf(name));

        /// <summary>
        /// Replaces the loaded scene with a freshly built one; its objects wake only once the whole
        /// scene is built and wired.
        /// </summary>
        public static void Load(int index)
        {
            pendingScene = -1;
            foreach (GameObject go in objects.ToList())
            {
                Kill(go);
            }
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            foreach (AsyncOperation op in loads)
            {
                op.isDone = true;
                op.progress = 1f;
            }
            loads.Clear();
            Application.loadedLevel = index;
            building = true;
            Scenes[index].build();
            building = false;
            foreach (GameObject go in objects.Where(g => g.transform.parentTransform is null && g.activeSelf).ToList())
            {
                Enable(go);
            }
        }

        /// <summary>
        /// Takes an object that a scene builder made out of the scene, as a prefab to instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Prefab(child.gameObject);
            }
            return go;
        }

        /// <summary>
        /// One frame: Start where due, Update of every active script, due Invokes and coroutines, then
        /// pending destroys and scene loads.
        /// </summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                if (Runs(script))
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.started && Runs(script))
                {
                    Send(script, "Update");
                }
            }
            foreach (Call call in invokes.Where(c => c.due <= clock).ToList())
            {
                if (!invokes.Contains(call))
                {
                    continue;
                }
                if (call.repeat > 0)
                {
                    call.due += call.repeat;
                }
                else
                {
                    invokes.Remove(call);
                }
                if (call.target)
                {
                    Send(call.target, call.method);
                }
            }
            foreach (Routine routine in routines.Where(r => r.due <= clock && r.frame != frame).ToList())
            {
                if (!routine.done)
                {
                    Step(routine);
                }
            }
            foreach (var destroy in destroys.Where(d => d.due <= clock).ToList())
            {
                destroys.Remove(destroy);
                Kill(destroy.obj);
            }
            foreach (AsyncOperation op in loads)
            {
                if (op.progress >= 0.9f)
                {
                    pendingScene = op.scene;
                }
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
            }
            if (pendingScene >= 0)
            {
                Load(pendingScene);
            }
        }

        /// <summary>
        /// Sends a physics message (OnTriggerEnter, OnTriggerExit, OnCollisionEnter) from other to the
        /// scripts of target, unless target's collider is turned off.
        /// </summary>
        public static void Touch(GameObject target, string message, GameObject other)
        {
            Collider own = target.GetComponent<Collider>();
            if (own != null && !own.enabled)
            {
                return;
            }
            // The message is sent regardless of rigidbodies, unlike Unity physics, which sends it
            // only when at least one side has a Rigidbody; a missing collider on other passes
            // null.
            object arg = message == "OnCollisionEnter" ? new Collision(other) : other.GetComponent<Collider>();
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
            {
                Send(script, message, arg);
            }
        }

        static List<MonoBehaviour> Scripts() => Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static bool Runs(MonoBehaviour script) => script && script.awoken && script.enabled && script.gameObject.activeInHierarchy;

        /// <summary>
        /// Calls a script's method by name, private ones too; like the engine, an exception is printed
        /// and play goes on.
        /// </summary>
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == message);
            }
            try
            {
                method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + " in " + script.GetType().Name + "." + message + ": " + e.Message);
            }
        }

        internal static void Enable(GameObject go)
        {
            if (building || !go.activeInHierarchy || !objects.Contains(go))
            {
                return;
            }
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                if (!script.awoken)
                {
                    script.awoken = true;
                    Send(script, "Awake");
                }
                if (script.enabled && go.activeInHierarchy)
                {
                    Send(script, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Enable(child.gameObject);
            }
        }

        internal static void Disable(GameObject go)
        {
            if (building || !objects.Contains(go))
            {
                return;
            }
            Stop(r => r.owner.gameObject == go);
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                if (script.awoken && script.enabled)
                {
                    Send(script, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.Where(c => c.gameObject.activeSelf).ToList())
            {
                Disable(child.gameObject);
            }
        }

        internal static void Step(Routine routine)
        {
            routine.frame = frame;
            if (!routines.Contains(routine))
            {
                routines.Add(routine);
            }
            bool more = false;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + " in a coroutine: " + e.Message);
            }
            if (!more)
            {
                Stop(r => r == routine);
            }
            // Only WaitForSeconds delays a routine. Any other yielded value waits one frame here,
            // a nested IEnumerator or Coroutine included, unlike Unity, which waits until the
            // nested routine finishes.
            routine.due = clock + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        internal static void Stop(Func<Routine, bool> which)
        {
            foreach (Routine routine in routines.Where(which).ToList())
            {
                routine.done = true;
                routines.Remove(routine);
            }
        }

        /// <summary>
        /// Copies a GameObject with its children and its components' fields; references inside the
        /// copied hierarchy point at the copies.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = Clone(original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    // Private fields are copied too unless NonSerialized, unlike Unity's
                    // Instantiate, which copies only serialized fields.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsDefined(typeof(NonSerializedAttribute))))
                    {
                        object value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object copy) ? copy : value);
                    }
                }
            }
            return clone;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            go.transform.SetParent(parent, false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType());
                copy.owner = go;
                go.components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                Clone(child.gameObject, go.transform, map);
            }
            return go;
        }

        static void Kill(Object obj)
        {
            if (obj is GameObject go)
            {
                objects.Remove(go);
                go.transform.SetParent(null, false);
                foreach (Transform child in go.transform.children.ToList())
                {
                    Kill(child.gameObject);
                }
                // Destroyed scripts get no OnDisable or OnDestroy message, unlike Unity, which
                // sends both to scripts of an active object being destroyed.
                go.components.ForEach(c => c.destroyed = true);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }
    }
}
