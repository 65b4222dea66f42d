// Stand-in for the Unity engine: the host's side. It holds the scene, wakes components, sends the
// messages found by name, runs the frame with its fixed step, coroutines, Destroy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Component> toStart = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool loading, buildingAssets;
        static int sceneToLoad = -1;

        public static TextWriter log = Console.Out;

        /* Host side */

        // Every object made inside build is a prefab: never woken, never found, only copied
        public static void assets(Action build)
        {
            buildingAssets = true;
            try { build(); } finally { buildingAssets = false; }
        }

        public static void registerScene(int index, Action build) => scenes[index] = build;

        public static void loadScene(int index)
        {
            while (scene.Count > 0)
            {
                foreach (GameObject g in scene.ToList()) destroyNow(g);
            }
            toStart.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            Physics.clear();
            loading = true;
            try { scenes[index](); } finally { loading = false; }
            foreach (GameObject g in scene.Where(g => g.transform.parent is null).ToList()) wake(g);
        }

        public static void frame()
        {
            try
            {
                startAll();
                // Each frame runs exactly one FixedUpdate and one physics step, so the fixed step
                // and the frame step are both 0.02 seconds. Unity can run none or several
                // FixedUpdates in one frame.
                phase("FixedUpdate");
                Physics.step();
                phase("Update");
                resumeCoroutines();
                phase("LateUpdate");
                foreach (GameObject g in toDestroy.ToList()) destroyNow(g);
                toDestroy.Clear();
            }
            finally { Time.time += Time.fixedDeltaTime; }
            if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                loadScene(index);
            }
        }

        public static void run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--) frame();
        }

        // Plays the input device: every enabled action of that name is performed or canceled
        public static void perform(string action, object value = null) => InputAction.play(action, value, true);
        public static void cancel(string action) => InputAction.play(action, null, false);

        public static IEnumerable<GameObject> objects => scene.Where(g => !g.dead && g.activeInHierarchy);

        /* Lifecycle */

        internal static void register(GameObject g)
        {
            if (buildingAssets) g.isAsset = true;
            else scene.Add(g);
        }

        static bool live(GameObject g) => !g.isAsset && !g.dead && !loading && g.activeInHierarchy;

        internal static void wake(GameObject g)
        {
            foreach (Component c in g.components.ToList()) wake(c);
            foreach (Transform child in g.transform.children.ToList()) wake(child.gameObject);
        }

        internal static void wake(Component c)
        {
            if (!live(c.gameObject) || c.dead) return;
            if (!c.awoken)
            {
                c.awoken = true;
                send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled) send(c, "OnEnable");
            if (!c.started && !toStart.Contains(c)) toStart.Add(c);
        }

        internal static void disable(GameObject g)
        {
            if (!live(g)) return;
            foreach (Transform child in g.transform.children.ToList()) disable(child.gameObject);
            foreach (Component c in g.components.ToList())
            {
                if (c.awoken && c is Behaviour b && b.enabled) send(c, "OnDisable");
            }
            coroutines.RemoveAll(r => r.owner.gameObject == g);
            Physics.drop(g);
        }

        internal static void destroyLater(Object o)
        {
            if (o is GameObject g && !toDestroy.Contains(g)) toDestroy.Add(g);
            else if (o is Component c) c.destroyed = true;
        }

        static void destroyNow(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform.children.ToList()) destroyNow(child.gameObject);
            disable(g);
            foreach (Component c in g.components.ToList())
            {
                if (c.awoken) send(c, "OnDestroy");
            }
            g.destroyed = true;
            g.transform.parent = null;
            scene.Remove(g);
            coroutines.RemoveAll(r => r.owner.dead);
        }

        internal static void loadLater(int index) => sceneToLoad = index;

        /* Messages */

        static MethodInfo find(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message);
            }
            return messages[(type, message)] = found;
        }

        // Calls the message if the component has it; an exception is logged and the frame goes on
        internal static void send(Component c, string message, object argument = null)
        {
            MethodInfo m = find(c.GetType(), message);
            if (m == null) return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                log.WriteLine("[log] " + inner.GetType().Name + ": " + inner.Message + " (" + c.GetType().Name + "." + message + ")");
            }
        }

        // Sends the message to each enabled script of the object
        internal static void sendAll(GameObject g, string message, object argument)
        {
            foreach (Component c in g.components.ToList())
            {
                if (c is MonoBehaviour b && b.enabled && !b.dead && g.activeInHierarchy) send(c, message, argument);
            }
        }

        static bool running(Component c) => !c.dead && c.owner.activeInHierarchy && c.awoken && (!(c is Behaviour b) || b.enabled);

        static void start(Component c)
        {
            if (c.started) return;
            c.started = true;
            toStart.Remove(c);
            send(c, "Start");
        }

        static void startAll()
        {
            while (toStart.Count > 0)
            {
                Component c = toStart[0];
                toStart.RemoveAt(0);
                if (running(c)) start(c);
            }
        }

        static void phase(string message)
        {
            var called = new List<Component>();
            foreach (GameObject g in scene)
            {
                foreach (Component c in g.components)
                {
                    if (running(c) && find(c.GetType(), message) != null) called.Add(c);
                }
            }
            foreach (Component c in called)
            {
                if (!running(c)) continue;
                start(c);
                send(c, message);
            }
        }

        /* Coroutines */

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            if (step(co)) coroutines.Add(co);
            return co;
        }

        static bool step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                log.WriteLine("[log] " + e.GetType().Name + ": " + e.Message);
                return false;
            }
            // Any yielded value other than WaitForSeconds, a nested coroutine included, resumes
            // one frame later, unlike Unity, which waits for a yielded coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time + Time.deltaTime;
            return true;
        }

        static void resumeCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!coroutines.Contains(co) || Time.time + 1e-4f < co.resumeAt) continue;
                if (!running(co.owner) || !step(co)) coroutines.Remove(co);
            }
        }

        /* Instantiate's copy: every component, public fields copied, references inside the copy pointed at the copy */

        internal static GameObject copy(GameObject source, Dictionary<object, object> map)
        {
            var pairs = new List<(Component, Component)>();
            GameObject g = copyTree(source, map, pairs);
            foreach ((Component from, Component to) in pairs)
            {
                if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
                foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    // Only public fields are copied. Values other than objects in the copied tree,
                    // Materials and arrays of Unity objects are shared by reference. Unity's
                    // Instantiate also copies private fields marked SerializeField and gives the
                    // copy its own serializable plain values.
                    if (!f.IsInitOnly) f.SetValue(to, remap(f.GetValue(from), map));
                }
            }
            return g;
        }

        static GameObject copyTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) g.SetActive(false);
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.dead) continue;
                var made = (Component)Activator.CreateInstance(c.GetType());
                made.owner = g;
                g.components.Add(made);
                map[c] = made;
                pairs.Add((c, made));
            }
            foreach (Transform child in source.transform.children)
            {
                copyTree(child.gameObject, map, pairs).transform.parent = g.transform;
            }
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            return g;
        }

        static object remap(object value, Dictionary<object, object> map)
        {
            if (value is Material m) return new Material(m);
            if (value is Object o && map.TryGetValue(o, out object copied)) return copied;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var result = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) result.SetValue(remap(a.GetValue(i), map), i);
                return result;
            }
            return value;
        }
    }
}
