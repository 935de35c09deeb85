// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour) and the attributes the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type argument is ignored, so AddComponent here never adds the required component,
        /// whereas Unity adds it automatically.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        /// <summary>Marks the object to go at the end of the frame; null is ignored.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Engine.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (!go.activeInHierarchy || Engine.pendingDestroy.Contains(go)) continue;
                if (go is T t) return t;
                T found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Components of active objects, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Where(c => !c.destroyed).OfType<T>()).ToArray();

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            Engine.Clone(original, parent, parent.position, Quaternion.identity);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original, null, position, rotation);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            Engine.objects.Add(this);
            Engine.roots.Add(transform);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Engine.FillSerializedFields(c);
            if (!Engine.loading && activeInHierarchy) Engine.Activate(this);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        /// <summary>
        /// Any string is compared as it is, while Unity logs an error when the tag is not defined.
        /// </summary>
        public bool CompareTag(string otherTag) => tag == otherTag;

        /// <summary>The first active object of that name, in creation order.</summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) =>
            Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal virtual void Attach(GameObject go) => owner = go;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public override string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public bool CompareTag(string otherTag) => owner.tag == otherTag;
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && !Engine.loading && owner.activeInHierarchy) Engine.EnabledChanged(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        /// <summary>
        /// The coroutine starts even when the object is inactive, whereas Unity logs an error and
        /// does not start it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }

        /// <summary>Calls a message such as Update or OnTriggerEnter2D by name, private ones too.</summary>
        internal void Send(string message, object arg = null)
        {
            MethodInfo m = Engine.FindMessage(GetType(), message);
            if (m == null) return;
            try
            {
                m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError("Exception in " + GetType().Name + "." + message + ": " + e.InnerException);
            }
        }
    }

    public class Transform : Component
    {
        private Vector3 localPos;
        private readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        /// <summary>
        /// This world rotation is stored per object and does not follow the parent, unlike Unity,
        /// where a child turns with its parent.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        /// <summary>
        /// World position is only the parent's position plus the local one, so the parent's
        /// rotation and scale are not applied as they are in Unity.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPos : parent.position + localPos;
            set => localPos = parent == null ? value : value - parent.position;
        }
        public int childCount => children.Count;
        public Transform root => parent == null ? this : parent.root;

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool was = owner.activeInHierarchy;
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this); else Engine.roots.Add(this);
            if (worldPositionStays) position = world;
            Engine.ActiveChanged(owner, was);
        }

        internal void Detach()
        {
            if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(this);
        }

        internal IEnumerable<Transform> Children => children;

        /// <summary>A root counts among its own scene's roots; kept (DontDestroyOnLoad) objects form a scene of their own.</summary>
        public int GetSiblingIndex() => parent == null
            ? Engine.roots.Where(r => r.owner.kept == owner.kept).ToList().IndexOf(this)
            : parent.children.IndexOf(this);

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private double resumeAt = -1;
        private Coroutine waitingFor;
        internal int startFrame = Engine.frameCount;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready => !done && Time.now >= resumeAt - 1e-9 && (waitingFor == null || waitingFor.done);

        /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds waits game time, a
        /// nested IEnumerator or Coroutine runs to its end first.</summary>
        internal void Advance()
        {
            resumeAt = -1;
            waitingFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogError("Exception in coroutine of " + owner.GetType().Name + ": " + e);
                    break;
                }
                if (!more) { stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: resumeAt = Time.now + w.seconds; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    case Coroutine other: waitingFor = other; return;
                    default: return;
                }
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
