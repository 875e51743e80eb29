// Stand-in for the Unity engine: the world, its frames, scenes and coroutines, and the few calls a
// host program makes to play Unity's part (Unity itself has no API for these; they are the host's).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Coroutine> _routines = new List<Coroutine>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly List<KeyValuePair<string, Action>> _scenes = new List<KeyValuePair<string, Action>>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        internal static readonly HashSet<KeyCode> _keysUp = new HashSet<KeyCode>();
        private static string _pendingScene;
        private static bool _loading;

        // ---- The host's calls ----

        /// <summary>The host's: starts a fresh, empty world whose data (PlayerPrefs and files) lives in the folder.</summary>
        public static void Reset(string persistentDataPath, string bundleIdentifier = "com.example.flight")
        {
            foreach (GameObject go in _objects)
            {
                go._destroyed = true;
                go._components.ForEach(c => c._destroyed = true);
            }
            _objects.Clear();
            _routines.Clear();
            _toDestroy.Clear();
            _scenes.Clear();
            _keysUp.Clear();
            _pendingScene = null;
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = persistentDataPath;
            Application.bundleIdentifier = bundleIdentifier;
            Application.lastOpenedURL = null;
            PlayerPrefs.Forget();
            Time.Reset();
            Input.acceleration = Vector3.zero;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }

        /// <summary>The host's: registers a scene as code that builds its objects, or replaces the one of that name; the first is build index 0.</summary>
        public static void AddScene(string name, Action build)
        {
            int index = _scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                _scenes.Add(new KeyValuePair<string, Action>(name, build));
            }
            else
            {
                _scenes[index] = new KeyValuePair<string, Action>(name, build);
            }
        }

        /// <summary>The host's: loads a scene at once, as Unity loads the first scene.</summary>
        public static void LoadScene(string name)
        {
            _pendingScene = name;
            EndOfFrame();
        }

        /// <summary>The host's: one frame: Start, FixedUpdate, Update, coroutines, then scene loads and destroys.</summary>
        public static void RunFrame(float deltaTime = 0.05f)
        {
            Time.Advance(deltaTime);
            foreach (MonoBehaviour b in Live(false))
            {
                if (!b._started && IsLive(b))
                {
                    b._started = true;
                    if (Call(b, "Start") is IEnumerator routine)
                    {
                        StartRoutine(b, routine, null);
                    }
                }
            }
            // Every started script gets exactly one FixedUpdate per frame, whatever the deltaTime.
            // Unity runs FixedUpdate on its own fixed timestep, so zero or several times in a
            // frame.
            Live(true).ForEach(b => { if (IsLive(b)) Call(b, "FixedUpdate"); });
            // No LateUpdate is ever called here, unlike Unity, which calls it on each live script
            // after all Updates.
            Live(true).ForEach(b => { if (IsLive(b)) Call(b, "Update"); });
            foreach (Coroutine routine in _routines.ToArray())
            {
                if (!routine._done && routine._frame < Time.frameCount && routine._resumeAt <= Time.time)
                {
                    Step(routine);
                }
            }
            _routines.RemoveAll(r => r._done);
            EndOfFrame();
        }

        /// <summary>The host's: runs frames until the given real seconds have passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.05f)
        {
            for (int i = (int)Math.Ceiling(seconds / deltaTime - 0.001f); i > 0; i--)
            {
                RunFrame(deltaTime);
            }
        }

        /// <summary>The host's: a key released in the next frame.</summary>
        public static void KeyUp(KeyCode key) { _keysUp.Add(key); }

        /// <summary>The host's: the device's accelerometer reading.</summary>
        public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }

        // ---- The engine ----

        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static IEnumerable<GameObject> ActiveObjects() { return _objects.Where(go => go.activeInHierarchy).ToArray(); }

        private static List<MonoBehaviour> Live(bool started)
        {
            return ActiveObjects().SelectMany(go => go._components).OfType<MonoBehaviour>().Where(b => b._started || !started).ToList();
        }

        private static bool IsLive(Behaviour b) { return b.enabled && b._awake && !b._destroyed && b.gameObject.activeInHierarchy; }

        /// <summary>Calls a script's method by name, private ones and those of base classes included, as Unity does.</summary>
        internal static object Call(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), name, args.Length);
            if (method == null && args.Length == 1)
            {
                method = FindMethod(target.GetType(), name, 0);
                args = new object[0];
            }
            try
            {
                return method == null ? null : method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + "." + name + "/" + parameters;
            MethodInfo method;
            if (!_methods.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                _methods[key] = method;
            }
            return method;
        }

        /// <summary>Unity makes every serialized UnityEvent field; so does this.</summary>
        internal static void CreateSerializedEvents(Component component)
        {
            for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                // Every UnityEvent field is filled, including private ones without SerializeField.
                // Unity only deserializes public or SerializeField fields, so its other private
                // event fields stay null.
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Events.UnityEventBase).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract && field.GetValue(component) == null)
                    {
                        field.SetValue(component, Activator.CreateInstance(field.FieldType));
                    }
                }
            }
        }

        /// <summary>Awake the first time, then OnEnable when enabled on an active object.</summary>
        internal static void Activate(Component component)
        {
            Behaviour b = component as Behaviour;
            if (_loading || b == null || b._destroyed)
            {
                return;
            }
            if (!b._awake)
            {
                b._awake = true;
                if (b is MonoBehaviour)
                {
                    Call((MonoBehaviour)b, "Awake");
                }
            }
            if (b.enabled && !b._enableSent && b.gameObject.activeInHierarchy)
            {
                b._enableSent = true;
                if (b is MonoBehaviour)
                {
                    Call((MonoBehaviour)b, "OnEnable");
                }
            }
        }

        private static void Deactivate(Component component, bool stopRoutines)
        {
            Behaviour b = component as Behaviour;
            if (b == null)
            {
                return;
            }
            if (stopRoutines)
            {
                StopRoutines(r => r._owner == b);
            }
            if (b._enableSent)
            {
                b._enableSent = false;
                if (b is MonoBehaviour)
                {
                    Call((MonoBehaviour)b, "OnDisable");
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!_loading && b._awake && b.gameObject.activeInHierarchy)
            {
                if (b.enabled)
                {
                    Activate(b);
                }
                else
                {
                    Deactivate(b, false);
                }
            }
        }

        /// <summary>Sends the messages of an object and its children turned on or off in the hierarchy.</summary>
        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (_loading)
            {
                return;
            }
            foreach (Component component in go._components.ToArray())
            {
                if (go.activeInHierarchy != active)
                {
                    return;
                }
                if (active)
                {
                    Activate(component);
                }
                else
                {
                    Deactivate(component, true);
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    ActiveChanged(child.gameObject, active);
                }
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            // The copy gets a plain Transform and the original Transforms are skipped. So a cloned
            // UI object loses its RectTransform and size, and cloned children sit at zero with
            // identity rotation; Unity keeps both. Components are copied by MemberwiseClone, so
            // lists, events and other reference fields are shared with the original, where Unity
            // gives the clone its own copies.
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy._activeSelf = false;
            copy.tag = original.tag;
            foreach (Component component in original._components.Skip(1))
            {
                Component clone = (Component)component.CloneObject();
                if (clone is Behaviour)
                {
                    Behaviour b = (Behaviour)clone;
                    b._awake = b._started = b._enableSent = false;
                }
                copy.AddClone(clone);
            }
            foreach (Transform child in original.transform._children)
            {
                GameObject childCopy = Clone(child.gameObject);
                childCopy._activeSelf = child.gameObject.activeSelf;
                childCopy.transform.SetParent(copy.transform);
            }
            return copy;
        }

        internal static void QueueDestroy(Object obj) { _toDestroy.Add(obj); }

        private static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component component = (Component)obj;
                DestroyComponent(component);
                component.gameObject._components.Remove(component);
                return;
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component component in go._components.ToArray())
            {
                DestroyComponent(component);
            }
            go._destroyed = true;
            _objects.Remove(go);
            if (go.transform.parent != null)
            {
                go.transform.parent._children.Remove(go.transform);
            }
        }

        private static void DestroyComponent(Component component)
        {
            Deactivate(component, true);
            if (component is MonoBehaviour && ((MonoBehaviour)component)._awake)
            {
                Call((MonoBehaviour)component, "OnDestroy");
            }
            component._destroyed = true;
        }

        internal static void RequestScene(string name) { _pendingScene = name; }
        internal static void RequestScene(int buildIndex) { _pendingScene = _scenes[buildIndex].Key; }

        private static void EndOfFrame()
        {
            _keysUp.Clear();
            while (_pendingScene != null || _toDestroy.Count > 0)
            {
                if (_pendingScene != null)
                {
                    string name = _pendingScene;
                    _pendingScene = null;
                    Load(name);
                }
                Object[] doomed = _toDestroy.ToArray();
                _toDestroy.Clear();
                Array.ForEach(doomed, DestroyNow);
            }
        }

        /// <summary>Destroys the loaded scene's objects but those kept, builds the new one, then wakes it.</summary>
        private static void Load(string name)
        {
            Action build = _scenes.First(s => s.Key == name).Value;
            // Unity logs no such line when it loads a scene; this stub does.
            Debug.Log("Loading scene " + name);
            foreach (GameObject go in _objects.Where(o => o.transform.parent == null && !o._kept).ToArray())
            {
                DestroyNow(go);
            }
            int first = _objects.Count;
            _loading = true;
            try
            {
                build();
            }
            finally
            {
                _loading = false;
            }
            foreach (GameObject go in _objects.Skip(first).ToArray())
            {
                if (go.activeInHierarchy)
                {
                    go._components.ToArray().ToList().ForEach(c => { if (go.activeInHierarchy) Activate(c); });
                }
            }
        }

        // ---- Coroutines ----

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { _owner = owner, _routine = routine, _method = method };
            _routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void Schedule(MonoBehaviour owner, string method, float delay)
        {
            Coroutine call = new Coroutine { _owner = owner, _routine = InvokeLater(owner, method, delay) };
            _routines.Add(call);
            Step(call);
        }

        private static IEnumerator InvokeLater(MonoBehaviour owner, string method, float delay)
        {
            yield return new WaitForSeconds(delay);
            if (owner)
            {
                Call(owner, method);
            }
        }

        internal static void StopRoutines(Predicate<Coroutine> which)
        {
            _routines.FindAll(which).ForEach(r => r._done = true);
        }

        private static void Step(Coroutine routine)
        {
            if (!routine._routine.MoveNext())
            {
                routine._done = true;
                return;
            }
            WaitForSeconds wait = routine._routine.Current as WaitForSeconds;
            routine._frame = Time.frameCount;
            // Any yielded value other than WaitForSeconds, including a Coroutine or a nested
            // IEnumerator, only waits for the next frame. Unity waits for a yielded coroutine to
            // finish.
            routine._resumeAt = wait == null ? float.MinValue : Time.time + wait._seconds;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal string _method;
        internal int _frame;
        internal float _resumeAt;
        internal bool _done;
    }

    /// <summary>Waits in scaled time, so it does not end while the game is paused.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }
}
