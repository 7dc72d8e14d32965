/*
 * The host's side of the Unity stand-in: what the engine does between the scripts. It keeps the
 * scene's objects, builds a scene with the code registered for its name, steps frames (Start,
 * FixedUpdate in steps of scaled time, Update, coroutines and Invoke, LateUpdate, deferred destroys,
 * then a requested scene load), sends messages by name, copies objects for Instantiate, and takes
 * what the host delivers: the mouse and keys, contacts, triggers and joint breaks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<string> log = new List<string>();
        public static Action<string> output = Console.WriteLine;
        public static bool quit;
        public static string sceneName { get; internal set; } = string.Empty;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static string pendingScene;
        internal static double time;
        static bool building;
        static int frame;
        static float fixedTime;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Component owner, Action call, double at)> invokes = new List<(Component, Action, double)>();
        static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static readonly Queue<Action> inputs = new Queue<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IReadOnlyList<GameObject> Roots => roots;
        public static IDictionary<string, string> Prefs() => PlayerPrefs.All;

        public static void Print(string message)
        {
            log.Add(message);
            output?.Invoke(message);
        }

        /// <summary>Clears every object, timer, input and setting, and takes the data folder.</summary>
        public static void Reset(string dataPath)
        {
            roots.ToList().ForEach(DestroyNow);
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            inputs.Clear();
            log.Clear();
            time = frame = 0;
            fixedTime = 0;
            quit = false;
            pendingScene = null;
            sceneName = string.Empty;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            Input.down = Input.up = Input.held = false;
            Input.key = KeyCode.None;
            EventSystems.EventSystem.pointerOverUI = false;
            Screen.width = 1920;
            Screen.height = 1080;
            Facebook.Unity.FB.IsInitialized = false;
            Advertisements.Advertisement.isInitialized = false;
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Forget();
        }

        public static void Register(string scene, Action builder) => builders[scene] = builder;

        /// <summary>Unloads all but the objects kept across scenes and builds the scene named.</summary>
        public static void Load(string scene)
        {
            pendingScene = null;
            if (!builders.TryGetValue(scene, out Action builder))
            {
                Print($"Error: Scene '{scene}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            roots.Where(r => !r.kept).ToList().ForEach(DestroyNow);
            sceneName = scene;
            building = true;
            try
            {
                builder();
            }
            finally
            {
                building = false;
            }
            roots.ToList().ForEach(AwakeTree);
        }

        /// <summary>Takes an object built in a scene out of it: a prefab, seen by no Find and sent no message.</summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            SetInScene(go, false);
            return go;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !quit; i++)
            {
                Frame();
            }
        }

        static void Frame()
        {
            frame++;
            // Every frame lasts exactly 1/60 second here, whereas Unity measures the real time
            // each frame took.
            Time.unscaledDeltaTime = 1f / 60;
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            time += Time.deltaTime;
            if (inputs.Count > 0)
            {
                // Only one queued input takes effect per frame, so a press and a release queued
                // together arrive on two successive frames, whereas Unity takes in all input that
                // came during a frame.
                inputs.Dequeue()();
            }
            // Start runs before a script's first Update, also for the scripts that a Start made.
            while (Scripts().Where(s => !s.started).ToList().Count(Begin) > 0)
            {
            }
            // Scripts made later in the frame have not started, so one list serves every phase.
            List<MonoBehaviour> started = Scripts().Where(s => s.started).ToList();
            fixedTime += Time.deltaTime;
            while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Broadcast(started, "FixedUpdate");
            }
            Broadcast(started, "Update");
            foreach (Coroutine c in routines.ToList().Where(c => !c.done && frame >= c.resumeFrame && time >= c.resumeAt - 1e-6))
            {
                Advance(c);
            }
            foreach (var i in invokes.Where(i => time >= i.at - 1e-6).ToList())
            {
                invokes.Remove(i);
                if (i.owner)
                {
                    i.call();
                }
            }
            Broadcast(started, "LateUpdate");
            foreach (var d in destroys.Where(d => time >= d.at - 1e-6).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            Input.down = Input.up = false;
            Input.key = KeyCode.None;
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        public static void Press(float x, float y) => inputs.Enqueue(() =>
        {
            Input.mousePosition = new Vector3(x, y);
            Input.down = Input.held = true;
        });

        public static void Release(float x, float y) => inputs.Enqueue(() =>
        {
            Input.mousePosition = new Vector3(x, y);
            Input.up = true;
            Input.held = false;
        });

        public static void Key(KeyCode key) => inputs.Enqueue(() => Input.key = key);

        /// <summary>A contact begins (or, with exit, ends) between a and b; both are told.</summary>
        public static void Collide(GameObject a, GameObject b, bool exit = false)
        {
            string message = exit ? "OnCollisionExit2D" : "OnCollisionEnter2D";
            Send(a, message, new Collision2D { gameObject = b, collider = b.GetComponent<Collider2D>() });
            Send(b, message, new Collision2D { gameObject = a, collider = a.GetComponent<Collider2D>() });
        }

        public static void Trigger(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (ca == null || cb == null)
            {
                throw new ArgumentException("a trigger needs a Collider2D on both objects");
            }
            Send(a, "OnTriggerEnter2D", cb);
            Send(b, "OnTriggerEnter2D", ca);
        }

        /// <summary>The weakest joint of the object breaks: it is told, then the joint is gone.</summary>
        public static void Break(GameObject go)
        {
            Joint2D joint = go.components.OfType<Joint2D>().OrderBy(j => j.breakForce).FirstOrDefault();
            if (joint == null)
            {
                throw new ArgumentException(go.name + " has no joint");
            }
            Send(go, "OnJointBreak2D", joint);
            DestroyNow(joint);
        }

        internal static List<GameObject> Scene() => roots.ToList().SelectMany(Tree).ToList();

        // An object and all that lies under it, each parent before its children.
        static IEnumerable<GameObject> Tree(GameObject go) => go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)).Prepend(go);

        static List<MonoBehaviour> Scripts() => roots.ToList().SelectMany(ScriptsIn).ToList();

        static bool Alive(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static bool Begin(MonoBehaviour s)
        {
            if (s.started || !Alive(s))
            {
                return false;
            }
            s.started = true;
            Call(s, "Start", null);
            return true;
        }

        static void Broadcast(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour s in scripts)
            {
                if (Alive(s))
                {
                    Call(s, message, null);
                }
            }
        }

        /// <summary>
        /// Finds by name or "a/b" path. GameObject.Find sees active objects only; the host sees all,
        /// active ones first.
        /// </summary>
        public static GameObject Find(string path, bool inactiveToo = true)
        {
            string[] parts = path.Trim('/').Split('/');
            return Scene().Where(g => (inactiveToo || g.activeInHierarchy) && Matches(g.transform, parts)).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
        }

        static bool Matches(Transform t, string[] parts)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || t.gameObject.name != parts[i])
                {
                    return false;
                }
            }
            return true;
        }

        internal static Component Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            // Only public fields are filled, and only strings, arrays and concrete lists, whereas
            // Unity also fills private fields marked SerializeField and fields holding
            // serializable classes.
            if (c is MonoBehaviour script)
            {
                // As Unity's serializer does, public lists, arrays and strings are never null.
                foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
                {
                    if (f.FieldType == typeof(string))
                    {
                        f.SetValue(script, string.Empty);
                    }
                    else if (f.FieldType.IsArray)
                    {
                        f.SetValue(script, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    }
                    else if (typeof(IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                    {
                        f.SetValue(script, Activator.CreateInstance(f.FieldType));
                    }
                }
                if (go.inScene && go.activeInHierarchy)
                {
                    AwakeTree(go);
                }
            }
            return c;
        }

        static void AwakeTree(GameObject go)
        {
            if (building || !go.inScene || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().Where(s => !s.awoken && s).ToList())
            {
                s.awoken = true;
                // Only Awake is sent here, whereas Unity sends OnEnable right after Awake to each
                // enabled script.
                Call(s, "Awake", null);
            }
            go.transform.children.ToList().ForEach(c => AwakeTree(c.gameObject));
        }

        internal static void ActiveChanged(GameObject go)
        {
            // No OnEnable or OnDisable is sent when an object's activity changes, whereas Unity
            // sends them to each enabled script.
            if (go.activeInHierarchy)
            {
                AwakeTree(go);
            }
            else
            {
                // Deactivating an object stops its scripts' coroutines, as in Unity.
                ScriptsIn(go).ForEach(StopCoroutines);
            }
        }

        static List<MonoBehaviour> ScriptsIn(GameObject go) => Tree(go).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void SetInScene(GameObject go, bool value)
        {
            foreach (GameObject g in Tree(go))
            {
                g.inScene = value;
            }
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            if (t.parentField != null)
            {
                t.parentField.children.Remove(t);
            }
            else
            {
                roots.Remove(t.gameObject);
            }
            t.parentField = parent;
            bool inScene = parent == null ? t.gameObject.inScene : parent.gameObject.inScene;
            if (parent == null)
            {
                if (inScene)
                {
                    roots.Add(t.gameObject);
                }
            }
            else
            {
                parent.children.Add(t);
            }
            if (inScene != t.gameObject.inScene)
            {
                SetInScene(t.gameObject, inScene);
                AwakeTree(t.gameObject);
            }
        }

        /// <summary>
        /// Copies an object with its children and components. Engine components keep all their
        /// values; scripts keep their public fields, as Unity serializes them. References into the
        /// copied tree point to the copies.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent, Vector3 position = default, Quaternion? rotation = null)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(original, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                foreach (FieldInfo f in Fields(pair.Key.GetType(), typeof(Component)).Where(f => f.DeclaringType != typeof(MonoBehaviour)))
                {
                    // Private fields of scripts are never copied here, whereas Unity's Instantiate
                    // also copies private fields marked SerializeField.
                    if (!f.DeclaringType.IsSubclassOf(typeof(MonoBehaviour)) || (f.IsPublic && !f.IsNotSerialized))
                    {
                        f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            // When a rotation is given, the parent is ignored and the copy stays a root, whereas
            // Unity's Instantiate with position, rotation and parent also makes the copy a child
            // of that parent.
            if (rotation.HasValue)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation.Value;
            }
            else if (parent != null && parent.gameObject.inScene)
            {
                copy.transform.SetParent(parent, false);
            }
            building = wasBuilding;
            AwakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeField = source.activeField };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                map[c] = Attach(go, (Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in source.transform.children)
            {
                Reparent(CopyTree(child.gameObject, map).transform, go.transform);
            }
            return go;
        }

        // The instance fields of a type and of its bases below stop.
        static IEnumerable<FieldInfo> Fields(Type type, Type stop)
        {
            for (Type t = type; t != stop; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out object copy) ? copy : o;
                case Array a:
                    Array na = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++)
                    {
                        na.SetValue(Map(a.GetValue(i), map), i);
                    }
                    return na;
                case IList list when value.GetType().IsGenericType:
                    IList nl = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        nl.Add(Map(item, map));
                    }
                    return nl;
            }
            Type t = value.GetType();
            if (t.IsClass && t.IsSerializable && t.Assembly == typeof(Engine).Assembly)
            {
                object n = RuntimeHelpers.GetUninitializedObject(t);
                foreach (FieldInfo f in Fields(t, typeof(object)))
                {
                    f.SetValue(n, Map(f.GetValue(value), map));
                }
                return n;
            }
            return value;
        }

        internal static void DestroyLater(Object target, float delay)
        {
            if (target)
            {
                destroys.Add((target, time + delay));
            }
        }

        internal static void DestroyNow(Object target)
        {
            // Destroying a Transform silently does nothing here, whereas Unity logs an error.
            if (!target || target is Transform)
            {
                return;
            }
            if (target is GameObject go)
            {
                go.transform.children.ToList().ForEach(c => DestroyNow(c.gameObject));
                foreach (Component c in go.components)
                {
                    // Scripts are marked destroyed without being told, whereas Unity sends
                    // OnDestroy to each script of a destroyed object.
                    c.destroyed = true;
                    StopCoroutines(c as MonoBehaviour);
                }
                if (go.transform.parentField != null)
                {
                    go.transform.parentField.children.Remove(go.transform);
                }
                roots.Remove(go);
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                StopCoroutines(component as MonoBehaviour);
            }
            target.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Print($"Error: Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (c.owner && c.routine.MoveNext())
                {
                    c.resumeFrame = frame + 1;
                    // Any yielded value other than WaitForSeconds resumes after one frame,
                    // including a nested coroutine or WaitForEndOfFrame, whereas Unity waits for a
                    // nested coroutine to finish.
                    c.resumeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
                    return;
                }
            }
            catch (Exception e)
            {
                Report(e, c.owner, "coroutine");
            }
            c.done = true;
            routines.Remove(c);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in routines.Where(c => c.owner == (object)owner).ToList())
            {
                c.done = true;
                routines.Remove(c);
            }
        }

        internal static void Invoke(Behaviour owner, string method, float delay)
        {
            Action call = owner is MonoBehaviour s ? () => Call(s, method, null) : () => Send(owner.gameObject, method, null);
            invokes.Add((owner, call, time + delay));
        }

        internal static void Send(GameObject go, string method, object value)
        {
            if (go.activeInHierarchy)
            {
                // Disabled scripts are skipped here, whereas Unity still sends collision and
                // trigger messages to disabled scripts.
                foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToList().Where(s => s && s.enabled))
                {
                    Call(s, method, value);
                }
            }
        }

        static void Call(MonoBehaviour script, string name, object value)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            if (m == null)
            {
                return;
            }
            ParameterInfo[] ps = m.GetParameters();
            try
            {
                m.Invoke(script, ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, script, name);
            }
        }

        // A typed argument ("3", "0.5", "true", "x,y") becomes the parameter's type.
        static object Convert(object value, Type type)
        {
            if (!(value is string s) || type == typeof(string))
            {
                return value;
            }
            if (type == typeof(Vector3))
            {
                float[] v = s.Split(',').Select(p => float.Parse(p, CultureInfo.InvariantCulture)).Concat(new float[3]).ToArray();
                return new Vector3(v[0], v[1], v[2]);
            }
            return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }

        static void Report(Exception e, MonoBehaviour script, string method)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Print($"{e.GetType().Name}: {e.Message} ({script?.GetType().Name}.{method}) {at}");
        }
    }
}
