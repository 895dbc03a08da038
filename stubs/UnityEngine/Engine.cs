// Plain stand-in for the Unity 4 engine (UnityEngine), which no registry serves: time, input,
// the log, scene loading and the frame loop that sends the scripts their messages. The Host class
// is the host's part (the only members Unity does not have): it steps frames, registers what each
// scene holds, sets the input and reads back the log and the GUI text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Host.Step and Host.Run set these plain fields, adding each frame's dt to time, so game
        /// time follows the frames run rather than a clock; in Unity, Time.time and Time.deltaTime
        /// are read-only properties that the engine updates from real frame timing.
        /// </summary>
        public static float time;
        public static float deltaTime;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size here is a fixed 1280 by 720 that nothing changes, unlike Unity, which
        /// reports the actual size of the game window or display.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static bool fullScreen;
    }

    public static class Debug
    {
        /// <summary>
        /// Every Debug call here only appends a line to Host.log and passes it to Host.output;
        /// Unity writes to its console and log file instead.
        /// </summary>
        public static void Log(object message)
        {
            Scene.Write(Convert.ToString(message, System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void LogError(object message)
        {
            Scene.Write("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Scene.Write("Exception: " + exception);
        }
    }

    public static class Application
    {
        public static string loadedLevelName
        {
            get { return Scene.levelName; }
        }

        public static int loadedLevel
        {
            get { return Scene.builderNames.IndexOf(Scene.levelName); }
        }

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Scene.pendingLevel = name;
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(Scene.builderNames[index]);
        }

        /// <summary>
        /// Unity closes the player, whereas here this only sets a flag that Host.quit reports and
        /// that makes Host.Run stop stepping frames.
        /// </summary>
        public static void Quit()
        {
            Scene.quit = true;
        }
    }

    public static class Input
    {
        /// <summary>
        /// Unlike Unity, which smooths keyboard axes in and out over several frames, this gives 1
        /// at once while the axis name is pressed, else the value Host.SetAxis last held, else 0.
        /// An unknown axis name gives 0 here, where Unity throws.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float v;
            if (Scene.pressed.Contains(axisName)) return 1;
            return Scene.axes.TryGetValue(axisName, out v) ? v : 0;
        }

        public static bool GetButtonDown(string buttonName)
        {
            // A button name that is not set up gives false here, unlike Unity, which throws an
            // ArgumentException.
            return Scene.pressed.Contains(buttonName);
        }

        public static bool GetKeyDown(string name)
        {
            // The name is lower-cased and looked up among this frame's presses, so an unknown key
            // name just gives false, unlike Unity, which throws an ArgumentException for it.
            return Scene.pressed.Contains(name.ToLowerInvariant());
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetKeyDown(key.ToString());
        }
    }

    /// <summary>The host's part: what the engine and the player do around the scripts.</summary>
    public static class Host
    {
        /// <summary>Every line the game logged (Debug.Log, print, errors and exceptions).</summary>
        public static List<string> log
        {
            get { return Scene.log; }
        }

        /// <summary>The text drawn by OnGUI in the last frame.</summary>
        public static List<string> gui
        {
            get { return Scene.gui; }
        }

        /// <summary>Set when the game called Application.Quit.</summary>
        public static bool quit
        {
            get { return Scene.quit; }
        }

        /// <summary>Called for each line logged, e.g. to print it.</summary>
        public static Action<string> output;

        /// <summary>Clears the engine for a new run: objects, time, input, log and scenes.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Scene.objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            Scene.objects.Clear();
            Scene.pendingDestroys.Clear();
            Scene.builders.Clear();
            Scene.builderNames.Clear();
            Scene.log.Clear();
            Scene.gui.Clear();
            Scene.axes.Clear();
            Scene.pressed.Clear();
            Scene.nextPressed.Clear();
            Scene.levelName = "";
            Scene.pendingLevel = null;
            Scene.quit = false;
            Scene.frame = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Screen.fullScreen = false;
        }

        /// <summary>What a scene holds: the builder makes its objects when the scene loads.</summary>
        public static void Register(string name, Action build)
        {
            if (!Scene.builderNames.Contains(name)) Scene.builderNames.Add(name);
            Scene.builders[name] = build;
        }

        /// <summary>A prefab: an object outside the scene that the game instantiates.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            bool outer = Scene.makingAsset;
            Scene.makingAsset = true;
            try
            {
                GameObject go = new GameObject(name);
                build(go);
                return go;
            }
            finally
            {
                Scene.makingAsset = outer;
            }
        }

        /// <summary>Holds an axis (Horizontal, Vertical) at a value until it is set again.</summary>
        public static void SetAxis(string axisName, float value)
        {
            Scene.axes[axisName] = value;
        }

        /// <summary>Presses a button (Jump, Fire1, Fire2) or key (f, escape) for the next frame.</summary>
        public static void Press(string name)
        {
            Scene.nextPressed.Add(name);
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            Scene.Frame(dt);
        }

        /// <summary>Runs frames of dt seconds for the given game time.</summary>
        public static void Run(float seconds, float dt)
        {
            int frames = (int)Math.Round(seconds / dt);
            for (int i = 0; i < frames && !quit; i++) Scene.Frame(dt);
        }

        public static void Run(float seconds)
        {
            Run(seconds, 0.02f);
        }
    }

    /// <summary>The engine's state and its frame loop.</summary>
    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<string> builderNames = new List<string>();
        internal static readonly List<string> log = new List<string>();
        internal static readonly List<string> gui = new List<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> pressed = new HashSet<string>();
        internal static readonly HashSet<string> nextPressed = new HashSet<string>();
        internal static List<Behaviour> awakeQueue;
        internal static string levelName = "";
        internal static string pendingLevel;
        internal static bool quit;
        internal static bool makingAsset;
        internal static int frame;

        internal static void Write(string line)
        {
            log.Add(line);
            if (Host.output != null) Host.output(line);
        }

        /// <summary>The scripts on the object and, when asked, on its children.</summary>
        internal static List<Behaviour> Behaviours(GameObject go, bool children)
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (Component c in go.components)
                if (c is Behaviour && !c.destroyed) list.Add((Behaviour)c);
            if (children)
                foreach (Transform child in go.transform.children.ToArray()) list.AddRange(Behaviours(child.gameObject, true));
            return list;
        }

        internal static void Added(Behaviour b)
        {
            if (b.gameObject.isAsset) return;
            if (awakeQueue != null) awakeQueue.Add(b);
            else Activate(b);
        }

        /// <summary>Awake the first time its object is active, then OnEnable when enabled.</summary>
        internal static void Activate(Behaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy || b.gameObject.isAsset) return;
            if (!b.awoken)
            {
                b.awoken = true;
                b.OnActivate();
                Call(b as MonoBehaviour, "Awake", null, false);
            }
            if (b.enabledFlag && !b.destroyed) Call(b as MonoBehaviour, "OnEnable", null, false);
        }

        internal static void Deactivate(Behaviour b, bool stopCoroutines)
        {
            if (b.awoken && b.enabledFlag) Call(b as MonoBehaviour, "OnDisable", null, false);
            MonoBehaviour m = b as MonoBehaviour;
            if (m != null && stopCoroutines) m.StopAllCoroutines();
        }

        /// <summary>The message's method on the most-derived type that declares it, public or not.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name) return m;
            return null;
        }

        /// <summary>Sends a message; an exception is logged as Unity logs it and the frame goes on.</summary>
        internal static void Call(MonoBehaviour target, string name, object arg, bool withArg)
        {
            if (target == null) return;
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { arg };
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator) target.StartCoroutine((IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Awake, enabled, active and not due to be destroyed this frame.</summary>
        static bool Live(Behaviour b)
        {
            return !b.destroyed && b.awoken && b.enabledFlag && b.gameObject.activeInHierarchy && !Due(b) && !Due(b.gameObject);
        }

        static bool Due(Object o)
        {
            return o.destroyAt >= 0 && Time.time >= o.destroyAt - 1e-4f;
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        internal static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt;
            Time.time += dt;
            pressed.Clear();
            pressed.UnionWith(nextPressed);
            nextPressed.Clear();

            foreach (MonoBehaviour b in Scripts())
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Main", null, false);
                    if (Live(b)) Call(b, "Start", null, false);
                }
            // FixedUpdate runs exactly once per frame with the frame's dt, unlike Unity, which
            // runs it on a fixed timestep and so may call it zero or several times in one frame.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in Scripts())
                    if (Live(b) && b.started) Call(b, message, null, false);
            foreach (MonoBehaviour b in Scripts())
            {
                foreach (MonoBehaviour.Invocation i in b.invocations.ToArray())
                    if (!b.destroyed && Time.time >= i.at - 1e-4f)
                    {
                        if (i.repeatRate > 0) i.at += i.repeatRate;
                        else b.invocations.Remove(i);
                        Call(b, i.methodName, null, false);
                    }
                foreach (Coroutine c in b.coroutines.ToArray())
                    if (!c.done && c.Ready && !b.destroyed && b.gameObject.activeInHierarchy) c.Step();
                b.coroutines.RemoveAll(c => c.done);
            }
            foreach (MonoBehaviour b in Scripts())
                if (Live(b) && b.started) Call(b, "LateUpdate", null, false);
            gui.Clear();
            // OnGUI is sent once per frame here, unlike Unity, which sends it at least twice per
            // frame (layout and repaint) plus once for each input event.
            foreach (MonoBehaviour b in Scripts())
                if (Live(b) && b.started) Call(b, "OnGUI", null, false);

            DestroyDue();
            if (pendingLevel != null)
            {
                LoadNow();
                DestroyDue();
            }
        }

        static void DestroyDue()
        {
            foreach (Object o in pendingDestroys.ToArray())
                if (Time.time >= o.destroyAt - 1e-4f)
                {
                    pendingDestroys.Remove(o);
                    DestroyNow(o);
                }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    if (!(c is Transform)) DestroyNow(c);
                go.destroyed = true;
                go.transform.destroyed = true;
                objects.Remove(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                return;
            }
            Component comp = (Component)o;
            if (comp is Behaviour && comp.gameObject.activeInHierarchy) Deactivate((Behaviour)comp, true);
            if (comp is Behaviour && ((Behaviour)comp).awoken) Call(comp as MonoBehaviour, "OnDestroy", null, false);
            comp.destroyed = true;
            comp.gameObject.components.Remove(comp);
        }

        /// <summary>Destroys all that is not kept, then builds the scene the host registered.</summary>
        static void LoadNow()
        {
            string name = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
            pendingDestroys.RemoveAll(o => o.destroyed);
            levelName = name;
            Write("Loaded level " + name);
            Action build;
            if (builders.TryGetValue(name, out build)) Build(build);
        }

        /// <summary>Runs the builder, then wakes what it made, as a scene's objects wake together.</summary>
        internal static void Build(Action build)
        {
            List<Behaviour> queue = awakeQueue = new List<Behaviour>();
            try
            {
                build();
            }
            finally
            {
                awakeQueue = null;
            }
            foreach (Behaviour b in queue) Activate(b);
        }

        /// <summary>Instantiate: clones the object, its children and their components into the scene.</summary>
        internal static GameObject Clone(GameObject source, Transform parent, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<Behaviour> queue = new List<Behaviour>();
            GameObject clone = CloneTree(source, map, queue);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Func<object, object> remap = null;
            remap = value =>
            {
                object mapped;
                if (value != null && map.TryGetValue(value, out mapped)) return mapped;
                Array array = value as Array;
                if (array != null)
                {
                    Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(remap(array.GetValue(i)), i);
                    return copy;
                }
                if (value == null || value is Object || value is string || value.GetType().IsValueType) return value;
                return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            };
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    ((Component)pair.Value).CopyFrom((Component)pair.Key, remap);
            foreach (Behaviour b in queue) Activate(b);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<Behaviour> queue)
        {
            GameObject clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.activeSelfFlag = source.activeSelfFlag;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectRef = clone;
                if (c is Behaviour) ((Behaviour)copy).enabledFlag = ((Behaviour)c).enabledFlag;
                clone.components.Add(copy);
                map[c] = copy;
                if (copy is Behaviour) queue.Add((Behaviour)copy);
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map, queue);
                childClone.transform.parent = clone.transform;
                childClone.transform.localPosition = child.localPosition;
                childClone.transform.localRotation = child.localRotation;
                childClone.transform.localScale = child.localScale;
            }
            return clone;
        }
    }
}
