// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour. Lifecycle, messages, invokes and coroutines are run by Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1 }

    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;
        [NonSerialized] public HideFlags hideFlags;

        public virtual string name { get => objectName; set => objectName = value; }

        internal virtual bool IsDead => destroyed;

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsDead, bNull = b is null || b.IsDead;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsDead;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Gives the bare name, while Unity's Object.ToString adds the type in brackets after it,
        /// as in "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position, rotation);
        public static void Destroy(Object obj) => Engine.Destroy(obj);
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool isPrefab;
        [NonSerialized] internal bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Engine.scene.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active) return;
            active = value;
            // Deactivating ends the coroutines of every script below, as in Unity.
            if (!value)
                foreach (var mb in GetComponentsInChildren<MonoBehaviour>(true)) mb.routines.Clear();
        }

        /// <summary>
        /// No Awake runs inside this call: the component is only created and listed. Unity, by
        /// contrast, runs Awake before AddComponent returns when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { go = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Itself and its active descendants, depth first.</summary>
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false).ToArray();

        internal List<T> GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>(components.OfType<T>());
            foreach (var child in transform.kids)
                if (includeInactive || child.gameObject.active)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found;
        }

        public static GameObject Find(string name) =>
            Engine.scene.FirstOrDefault(g => g.name == name && g.hideFlags == HideFlags.None && g.activeInHierarchy);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }
        internal override bool IsDead => destroyed || go is null || go.destroyed;
        public T GetComponent<T>() => go.GetComponent<T>();
        /// <summary>Called by the engine when an engine part (not a script) first wakes.</summary>
        internal virtual void EngineAwake() { }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    internal class Routine
    {
        internal IEnumerator body;
        internal double resumeAt;
        internal int resumeFrame;
    }

    internal class InvokeCall
    {
        internal string method;
        internal double due;
        internal float rate = -1;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;
        [NonSerialized] internal List<Routine> routines = new List<Routine>();
        [NonSerialized] internal List<InvokeCall> invokes = new List<InvokeCall>();

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine };
            routines.Add(r);
            Engine.Resume(this, r);
            return new Coroutine();
        }

        public void StopAllCoroutines() => routines.Clear();

        public void Invoke(string methodName, float time) =>
            invokes.Add(new InvokeCall { method = methodName, due = Engine.now + time });

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add(new InvokeCall { method = methodName, due = Engine.now + time, rate = repeatRate });

        public void CancelInvoke() => invokes.Clear();
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Both bounds are discarded here. Unity's RangeAttribute keeps them in public min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
