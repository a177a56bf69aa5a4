// Stand-in for the Unity player loop. FrameLoop is the stand-in's own API (with SceneManager.RegisterBuilder):
// one Step() is one frame of 1/30 s. It runs Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, OnGUI,
// end-of-frame coroutines, then the pending destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class FrameLoop
    {
        internal struct Pending
        {
            public MonoBehaviour owner;
            public string method;
            public Object target;
            public double at;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Pending> destroys = new List<Pending>();
        internal static int loading;
        internal static int frame;
        internal static double scaledTime, realTime;
        internal static bool pastEndOfFrame = true;

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            frame++;
            pastEndOfFrame = false;
            realTime += Time.frameStep;
            scaledTime += Time.deltaTime;
            for (int pass = 0; pass < 4; pass++)
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (!b.started && b.awake && !b.destroyed && b.isActiveAndEnabled)
                    {
                        b.started = true;
                        Messages.Call(b, "Start");
                    }
            // FixedUpdate runs once a frame whenever time runs; Unity calls it as many times per
            // frame as fixed timesteps fit into the elapsed time, possibly none.
            if (Time.timeScale > 0) Broadcast("FixedUpdate");
            Broadcast("Update");
            foreach (Pending p in invokes.ToArray())
                if (p.at <= scaledTime + 1e-6)
                {
                    invokes.Remove(p);
                    if (!p.owner.destroyed) Messages.Call(p.owner, p.method);
                }
            RunRoutines(false);
            SceneManagement.SceneManager.Progress();
            Broadcast("LateUpdate");
            // OnGUI runs once a frame here; Unity calls it at least twice a frame, once for each
            // GUI event such as layout and repaint.
            Broadcast("OnGUI");
            RunRoutines(true);
            pastEndOfFrame = true;
            foreach (Pending p in destroys.ToArray())
                if (p.at <= scaledTime + 1e-6)
                {
                    destroys.Remove(p);
                    DestroyNow(p.target);
                }
            behaviours.RemoveAll(b => b.destroyed);
            routines.RemoveAll(c => c.done);
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.frameStep - 1e-4);
            for (int i = 0; i < frames; i++) Step();
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Messages.Call(b, message);
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done) continue;
                if (!co.Alive) co.done = true;
                else if (co.Ready(endOfFrame)) co.Advance();
            }
        }

        /// <summary>Awake then OnEnable for each script of an object that has just become active.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy || loading > 0) return;
            var found = new List<Component>();
            go.Collect(typeof(MonoBehaviour), false, found);
            foreach (Component c in found)
            {
                var b = (MonoBehaviour)c;
                if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
                if (!b.awake) Wake(b);
                else if (b.enabled) Messages.Call(b, "OnEnable");
            }
        }

        internal static void StopInactiveRoutines()
        {
            foreach (Coroutine co in routines)
                if (!co.Alive) co.done = true;
        }

        internal static void Deactivate(GameObject go)
        {
            var found = new List<Component>();
            go.Collect(typeof(MonoBehaviour), false, found);
            foreach (Component c in found)
            {
                var b = (MonoBehaviour)c;
                if (b.awake && b.enabled && !b.destroyed) Messages.Call(b, "OnDisable");
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            b.awake = true;
            Messages.Call(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Messages.Call(b, "OnEnable");
        }

        /// <summary>After a scene is built: wakes every active script that has not woken yet, in creation order.</summary>
        internal static void WakeAll()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.awake && !b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new Pending { target = obj, at = scaledTime + t });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                return;
            }
            var c = obj as Component;
            if (c != null)
            {
                var b = c as MonoBehaviour;
                if (b != null && b.awake)
                {
                    if (b.enabled && b.gameObject.activeInHierarchy) Messages.Call(b, "OnDisable");
                    Messages.Call(b, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b != null && b.awake) Messages.Call(b, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
        }
    }

    /// <summary>Finds and calls script methods by name, private and base-class ones included.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] All(Type type, string name)
        {
            var key = (type, name);
            MethodInfo[] result;
            if (cache.TryGetValue(key, out result)) return result;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethod && m.GetParameters().Length <= 1) list.Add(m);
            return cache[key] = list.ToArray();
        }

        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            foreach (MethodInfo m in All(type, name))
                if (m.GetParameters().Length == parameters) return m;
            return null;
        }

        internal static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Find(b.GetType(), name, 0);
            if (m != null) Invoke(b, m, null);
        }

        internal static bool Send(MonoBehaviour b, string name, object value)
        {
            MethodInfo best = null, plain = null;
            foreach (MethodInfo m in All(b.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) plain = plain ?? m;
                else if (best == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    best = m;
            }
            if (value == null || best == null) best = plain ?? best;
            if (best == null) return false;
            Invoke(b, best, best.GetParameters().Length == 1 ? new object[] { value } : null);
            return true;
        }

        static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                IEnumerator routine = m.Invoke(b, args) as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
