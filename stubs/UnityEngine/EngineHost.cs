// Host side of the Unity engine stand-in: what the engine itself does around the game's scripts.
// It runs frames (Start, Update, coroutines, OnGUI, deferred destroys, time), copies objects for
// Instantiate, sends the application's pause and quit messages, takes the player's input and
// resets everything between runs. Called by the example program and the tests, never by the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Time advances by this fixed step on each Frame call rather than by real elapsed time as
        /// in Unity, so time reads 0 throughout the first frame, 1/30 throughout the second, and so
        /// on.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        public static int frameCount { get; private set; }
        internal static long nextOrder;
        public static float time { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly HashSet<string> guiPressed = new HashSet<string>();
        static readonly HashSet<string> pendingGui = new HashSet<string>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float waitUntil;
            public int lastFrame;
        }

        // ---- frames ----

        public static void Frame()
        {
            frameCount++;
            Input.mouseDown = Input.pendingDown;
            Input.mouseUp = Input.pendingUp;
            Input.pendingDown = Input.pendingUp = false;
            Input.keys.UnionWith(Input.pendingKeys);
            Input.pendingKeys.Clear();
            guiPressed.UnionWith(pendingGui);
            pendingGui.Clear();

            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.started || !Live(c) || c.enabledFrame >= frameCount) continue;
                c.started = true;
                IEnumerator routine = Call(c, "Start", new object[0]) as IEnumerator;
                if (routine != null) StartCoroutine((MonoBehaviour)c, routine);
            }
            foreach (Component c in components.ToArray())
                if (Running(c)) Call(c, "Update", new object[0]);
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.lastFrame < frameCount && time + 0.0001f >= r.waitUntil) Step(r);
            }
            foreach (Component c in components.ToArray())
                if (Running(c)) Call(c, "OnGUI", new object[0]);

            Input.mouseDown = Input.mouseUp = false;
            Input.keys.Clear();
            guiPressed.Clear();
            foreach (KeyValuePair<Object, float> d in pendingDestroys.ToArray())
                if (d.Value <= time)
                {
                    pendingDestroys.Remove(d);
                    DestroyNow(d.Key);
                }
            time += FrameTime;
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f; t += FrameTime) Frame();
        }

        public static void SendApplicationPause(bool pause) { Broadcast("OnApplicationPause", new object[] { pause }); }
        public static void SendApplicationQuit() { Broadcast("OnApplicationQuit", new object[0]); }

        static void Broadcast(string message, object[] args)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && Live(c)) Call(c, message, args);
        }

        // Destroys every object and clears input, time, the billing stand-in's events and the saved
        // PlayerPrefs; with clearPlayerPrefs false the saved values stay, as after a restart.
        public static void Reset(bool clearPlayerPrefs = true)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            components.Clear();
            routines.Clear();
            pendingDestroys.Clear();
            frameCount = 0;
            time = 0;
            Input.mouseDown = Input.mouseUp = Input.pendingDown = Input.pendingUp = false;
            Input.keys.Clear();
            Input.pendingKeys.Clear();
            Input.mousePosition = Vector3.zero;
            Input.acceleration = Vector3.zero;
            Input.touchCount = 0;
            guiPressed.Clear();
            pendingGui.Clear();
            // The screen size is reset to a fixed 640 by 960 here, where Unity reports the real
            // display or window size.
            Screen.width = 640;
            Screen.height = 960;
            PlayerPrefs.Reset(clearPlayerPrefs);
            Soomla.Store.StoreEvents.HostReset();
        }

        // ---- input, seen by the scripts from the next frame ----

        public static void TouchDown(Vector2 screen)
        {
            Input.mousePosition = screen;
            Input.touchCount = 1;
            Input.pendingDown = true;
        }

        public static void TouchMove(Vector2 screen) { Input.mousePosition = screen; }

        public static void TouchUp()
        {
            Input.touchCount = 0;
            Input.pendingUp = true;
        }

        public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }
        public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }
        public static void PressGuiButton(string text) { pendingGui.Add(text); }

        // ---- life cycle ----

        static bool Live(Component c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
        }

        // Updated this frame: started, live, and enabled before this frame began.
        static bool Running(Component c)
        {
            return c is MonoBehaviour && c.started && Live(c) && c.enabledFrame < frameCount;
        }

        // Sends OnDisable to a script that was live until its object left the hierarchy.
        static void Disabled(Component c)
        {
            if (c.awoken && (!(c is Behaviour) || ((Behaviour)c).enabled) && c is MonoBehaviour) Call(c, "OnDisable", new object[0]);
        }

        // Calls a message by name on the most derived type that has it, private ones included.
        internal static object Call(Component c, string name, object[] args)
        {
            Type type = c.GetType();
            string key = type.FullName + ":" + name + ":" + args.Length;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                method = FindMethod(type, name, args.Length) ?? FindMethod(type, name, 0);
                methods[key] = method;
            }
            if (method == null) return null;
            try
            {
                return method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == parameters) return m;
            return null;
        }

        internal static void Activate(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour) Call(c, "Awake", new object[0]);
            }
            if (Live(c)) EnabledChanged(c);
        }

        internal static void EnabledChanged(Component c)
        {
            if (Live(c)) c.enabledFrame = frameCount;
            if (c is MonoBehaviour) Call(c, Live(c) ? "OnEnable" : "OnDisable", new object[0]);
        }

        // The object's own subtree: the object and its children that are active themselves.
        static void Subtree(GameObject go, List<Component> into)
        {
            into.AddRange(go.components);
            foreach (Transform child in go.transform.children)
                if (child.gameObject._activeSelf) Subtree(child.gameObject, into);
        }

        static List<Component> InOrder(GameObject go)
        {
            List<Component> list = new List<Component>();
            Subtree(go, list);
            list.Sort((a, b) => a.order.CompareTo(b.order));
            return list;
        }

        internal static void ActiveChanged(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (Component c in InOrder(go))
            {
                if (active) Activate(c);
                else if (!c.destroyed) Disabled(c);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            r.lastFrame = frameCount;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); more = false; r.stack.Clear(); }
                if (!more)
                {
                    if (r.stack.Count > 0) r.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator)
                {
                    r.stack.Push((IEnumerator)top.Current);
                    continue;
                }
                // Any other yielded value, null included, resumes the coroutine on the next frame.
                // Unity instead resumes WaitForEndOfFrame later in the same frame.
                WaitForSeconds wait = top.Current as WaitForSeconds;
                r.waitUntil = wait == null ? 0 : time + wait.seconds;
                return;
            }
            routines.Remove(r);
        }

        // ---- destroy and copy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null)) pendingDestroys.Add(new KeyValuePair<Object, float>(obj, time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy)
                {
                    go._activeSelf = false;
                    foreach (Component c in InOrder(go))
                        Disabled(c);
                }
                if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
                // No OnDestroy message is sent to the destroyed object's scripts in this stub,
                // while Unity calls OnDestroy on them.
                MarkDestroyed(go);
                return;
            }
            Component comp = (Component)obj;
            // Destroying a Transform is silently ignored in this stub, whereas Unity logs an
            // error.
            if (comp is Transform) return;
            if (Live(comp) && comp is MonoBehaviour) Call(comp, "OnDisable", new object[0]);
            // As with whole objects, the removed script gets no OnDestroy call here, unlike in
            // Unity.
            comp.destroyed = true;
            comp.gameObject.components.Remove(comp);
            components.Remove(comp);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                components.Remove(c);
            }
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
        }

        // Instantiate: a deep copy of the object's tree with its components. Fields are copied
        // (delegates are not), and references into the copied tree, also inside lists and arrays,
        // point to the copy. The copy wakes as soon as it is built, at the top of the scene.
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            if (copy.activeInHierarchy) ActiveChanged(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy._activeSelf = source._activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, MapValue(f.GetValue(from), map));
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null)) return map.ContainsKey(obj) ? map[obj] : obj;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(MapValue(item, map));
                return copy;
            }
            // Objects that are neither engine Objects, arrays nor generic lists, such as
            // dictionaries, end up shared by reference between the original and the copy. In Unity
            // the copy does not share them.
            return value;
        }
    }
}
