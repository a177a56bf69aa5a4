// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: lookups through the owning object,
// enabled with OnEnable/OnDisable, coroutines and Invoke.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner == null ? null : owner.transform; } }
        public override string name { get { return owner == null ? "" : owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public bool CompareTag(string tag) { return owner.CompareTag(tag); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            owner.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        [NonSerialized] internal bool awake, started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null && awake && owner.activeInHierarchy)
                    Messages.Call(b, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && owner != null && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield now; it then belongs to this script and stops
        /// when its object is deactivated or destroyed.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + name + " is inactive");
                return null;
            }
            var co = new Coroutine(this, routine);
            FrameLoop.routines.Add(co);
            co.Advance();
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
            if (m == null)
            {
                Debug.LogError("Coroutine " + methodName + " not found on " + name);
                return null;
            }
            Coroutine co = StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new object[] { value }));
            if (co != null) co.method = methodName;
            return co;
        }

        /// <summary>Stops the coroutines this script started by that name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in FrameLoop.routines)
                if (co.owner == this && co.method == methodName) co.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in FrameLoop.routines)
                if (co.owner == this) co.done = true;
        }

        /// <summary>Calls the named method after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            FrameLoop.invokes.Add(new FrameLoop.Pending { owner = this, method = methodName, at = FrameLoop.scaledTime + time });
        }
    }
}
