// Stand-in for UnityEngine.Object: names, null-equality of destroyed objects, Instantiate (a deep clone of the
// hierarchy with its serialized fields), Destroy at the end of the frame, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>
        /// With no parent, the clone takes the original's local pose as its own root pose; Unity
        /// gives it the original's world position and rotation, which differs when the original has
        /// a parent.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }

        /// <summary>Clones the original's whole hierarchy; the clone keeps the original's local pose under
        /// parent. Awake runs inside, when the clone is active.</summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            // worldPositionStays is ignored, so the clone always keeps the original's local pose
            // under parent; Unity with true keeps the original's world position and rotation
            // instead.
            GameObject source = original is Component ? ((Component)(Object)original).gameObject : original as GameObject;
            // Only GameObjects and Components can be cloned here; Unity's Instantiate also copies
            // other objects, such as materials, and does not throw for them.
            if (source == null) throw new ArgumentException("Instantiate takes a GameObject or a Component");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            FrameLoop.loading++;
            GameObject copy;
            try
            {
                copy = CloneTree(source, parent, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields(pair.Key, pair.Value, map);
            }
            finally { FrameLoop.loading--; }
            FrameLoop.Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeFlag = source.activeFlag;
            Transform s = source.transform, t = go.transform;
            if (parent != null) t.SetParent(parent, false);
            t.localPosition = s.localPosition;
            t.localEulerAngles = s.localEuler;
            t.localScale = s.localScale;
            map[source] = go;
            map[s] = t;
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                    map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in s.children)
                if (!child.destroyed)
                    CloneTree(child.gameObject, t, map);
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Fields Unity would serialize: public or [SerializeField], not static, readonly or
        /// [NonSerialized], declared below Component.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            if (serialized.TryGetValue(type, out result)) return result;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        list.Add(f);
            return serialized[type] = list.ToArray();
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CloneValue(f.GetValue(from), map, 0));
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            Object o = value as Object;
            if ((object)o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (depth > 8) return null;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) copy.Add(CloneValue(item, map, depth + 1));
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is IEnumerable))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CloneValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            return null;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Takes effect at the end of the frame, or t seconds of scaled time later.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            FrameLoop.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Components on active objects of every loaded scene, in hierarchy order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are collected, so FindObjectsOfType<GameObject>() gives an empty
            // array here, while Unity returns every active GameObject.
            var found = new List<Component>();
            foreach (GameObject root in FrameLoop.roots.ToArray())
                if (!root.destroyed) root.Collect(typeof(T), false, found);
            return found.ConvertAll(c => (T)(Object)c).ToArray();
        }
    }
}
