// Stand-in for UnityEngine.GameObject: components, activation (Awake/OnEnable/OnDisable as Unity runs them),
// tags, layers, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool keepOnLoad;
        readonly Transform mTransform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            mTransform = new Transform();
            Attach(mTransform);
            FrameLoop.roots.Add(this);
            if (components != null)
                foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = mTransform; t != null; t = t.parent)
                    if (!t.gameObject.activeFlag) return false;
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            if (value)
            {
                activeFlag = true;
                FrameLoop.Activate(this);
            }
            else
            {
                if (activeInHierarchy) FrameLoop.Deactivate(this);
                activeFlag = false;
                FrameLoop.StopInactiveRoutines();
            }
        }

        void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                FrameLoop.behaviours.Add(b);
                if (activeInHierarchy && FrameLoop.loading == 0) FrameLoop.Wake(b);
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        internal void Collect(Type type, bool includeInactive, List<Component> found)
        {
            if (destroyed || (!includeInactive && !activeFlag)) return;
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            foreach (Transform child in mTransform.children.ToArray())
                child.gameObject.Collect(type, includeInactive, found);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            var found = new List<Component>();
            Collect(typeof(T), includeInactive, found);
            return found.ConvertAll(c => (T)(object)c).ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>
        /// This walks up through inactive parents and returns components found on them, whereas
        /// Unity's GetComponentInParent by default skips components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = mTransform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        /// <summary>
        /// Any string is compared as it is, so a tag that is not defined just gives false here;
        /// Unity reports an error for an undefined tag.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>Calls the method of that name on every script of this object, private and inherited
        /// ones included: the overload whose parameter takes value, else the parameterless one.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed)
                    received |= Messages.Send((MonoBehaviour)c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>The first active object with that name, in every loaded scene.</summary>
        public static GameObject Find(string name)
        {
            // A name containing '/' is matched whole against object names here, while Unity reads
            // such a name as a path through the hierarchy.
            foreach (GameObject root in FrameLoop.roots.ToArray())
            {
                GameObject found = root.FindActive(name);
                if (found != null) return found;
            }
            return null;
        }

        GameObject FindActive(string name)
        {
            if (destroyed || !activeFlag) return null;
            if (this.name == name) return this;
            foreach (Transform child in mTransform.children.ToArray())
            {
                GameObject found = child.gameObject.FindActive(name);
                if (found != null) return found;
            }
            return null;
        }
    }
}
