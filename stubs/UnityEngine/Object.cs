// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static long _nextId;
        internal long _id = _nextId++; // creation order: the earliest made is found first
        internal bool _destroyed;
        private string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        /// <summary>As in Unity, a destroyed object converts to false and compares equal to null.</summary>
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o._destroyed; }
        public static bool operator ==(Object a, Object b) { return (!a || !b) ? !a && !b : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return _id.GetHashCode(); }

        internal Object CloneObject()
        {
            Object copy = (Object)MemberwiseClone();
            copy._id = _nextId++;
            return copy;
        }

        /// <summary>Takes effect at the end of the frame, with OnDisable and OnDestroy.</summary>
        public static void Destroy(Object obj) { Host.QueueDestroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject._kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so FindObjectsOfType<GameObject> gives an empty array
            // here, while Unity returns the active game objects.
            return Host.ActiveObjects().SelectMany(go => go._components).OfType<T>().ToArray();
        }

        /// <summary>An active copy of a game object, its components' field values and its children.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be copied. A component passed in throws InvalidCastException
            // here, where Unity clones its game object and returns the copy's component.
            GameObject source = (GameObject)(Object)original;
            GameObject copy = Host.Clone(source);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(source.activeSelf);
            return (T)(Object)copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _kept;
        internal bool _activeSelf = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject() : this("New Game Object") { }

        /// <summary>Made active in the loaded scene; RectTransform among the types makes a UI object.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            _components.Add(transform);
            Host.Register(this);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds what RequireComponent asks for first; on an active object, Awake and OnEnable run at once.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null)
                {
                    AddComponent(required.m_Type0);
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            Host.CreateSerializedEvents(component);
            _components.Add(component);
            if (activeInHierarchy)
            {
                Host.Activate(component);
            }
            return component;
        }

        internal void AddClone(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy)
            {
                Host.ActiveChanged(this, !was);
            }
        }

        public T GetComponent<T>() { return _components.Where(c => !c._destroyed).OfType<T>().FirstOrDefault(); }

        public Component GetComponent(Type type)
        {
            return _components.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>() { return _components.Where(c => !c._destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        /// <summary>The object itself first, then its children, depth first; active objects only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            CollectInChildren(found);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transform._children)
            {
                child.gameObject.CollectInChildren(found);
            }
        }

        /// <summary>
        /// Inactive parents are searched too. Unity's GetComponentInParent without includeInactive
        /// skips components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>Calls the method on every script of an active object; the host sends trigger and collision messages with it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped without a message, and a null value calls the
            // method with no argument. Unity's SendMessage by default logs an error when there is
            // no receiver, and it passes null to a one-parameter method.
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in _components.OfType<MonoBehaviour>().ToArray())
            {
                if (value == null)
                {
                    Host.Call(behaviour, methodName);
                }
                else
                {
                    Host.Call(behaviour, methodName, value);
                }
            }
        }

        /// <summary>
        /// Only an exact name matches. Unity also takes a path of parent and child names joined by
        /// slashes.
        /// </summary>
        public static GameObject Find(string name) { return Host.ActiveObjects().FirstOrDefault(go => go.name == name); }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Host.ActiveObjects().FirstOrDefault(go => go.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool _awake;
        internal bool _started;
        internal bool _enableSent;

        /// <summary>Turning it off sends OnDisable, and on again OnEnable, on an active object.</summary>
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                Host.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs at once to the first yield; then after Update, each frame or once its wait is over.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            return Host.StartRoutine(this, (IEnumerator)Host.Call(this, methodName), methodName);
        }

        public void StopCoroutine(string methodName) { Host.StopRoutines(r => r._owner == this && r._method == methodName); }
        public void StopCoroutine(IEnumerator routine) { Host.StopRoutines(r => r._routine == routine); }
        public void StopCoroutine(Coroutine routine) { Host.StopRoutines(r => r == routine); }

        /// <summary>Calls the method after the delay, in scaled time.</summary>
        public void Invoke(string methodName, float time) { Host.Schedule(this, methodName, time); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        /// <summary>
        /// Position and rotation are kept per object with no local space, so children do not move
        /// or turn with their parent as they do in Unity.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Transform root { get { return parent == null ? this : parent.root; } }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform parent)
        {
            bool was = gameObject.activeInHierarchy;
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            _parent = parent;
            if (parent != null)
            {
                parent._children.Add(this);
            }
            if (was != gameObject.activeInHierarchy)
            {
                Host.ActiveChanged(gameObject, !was);
            }
        }

        /// <summary>Turns the forward axis toward the target.</summary>
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            float pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
            rotation = Quaternion.Euler(pitch, yaw, 0f);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        /// <summary>Bottom left, top left, top right, bottom right, around the position.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            // Corners are taken with the pivot at the centre, sizeDelta as the whole size, and no
            // scale or rotation. Unity's corners also depend on pivot, anchors, rotation and
            // scale.
            float w = sizeDelta.x / 2f, h = sizeDelta.y / 2f;
            fourCornersArray[0] = position + new Vector3(-w, -h, 0f);
            fourCornersArray[1] = position + new Vector3(-w, h, 0f);
            fourCornersArray[2] = position + new Vector3(w, h, 0f);
            fourCornersArray[3] = position + new Vector3(w, -h, 0f);
        }
    }
}
