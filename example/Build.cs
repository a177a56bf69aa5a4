// Helpers for building scenes in code, as the scene files would hold them: objects with components, and a
// generic fill of the empty serialized fields that are parts of the object (a child per field).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Build
{
    static GameObject templates;

    /// <summary>An object under parent (or at the top) with these components.</summary>
    public static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return Obj(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>A prefab: an active object kept under an inactive holder, so it wakes only in its clones.</summary>
    public static GameObject Template(string name, params Type[] components)
    {
        if (templates == null)
        {
            templates = new GameObject("Prefabs");
            templates.SetActive(false);
        }
        return Obj(name, templates.transform, components);
    }

    public static T Template<T>(string name) where T : Component { return Template(name, typeof(T)).GetComponent<T>(); }

    /// <summary>Fills the component's empty serialized fields of component or GameObject type with a child
    /// per field (a "...Prefab" field with a template; a UIPanel named panel on the object itself), recursively; [HideInInspector] fields, fields named
    /// current..., and the ones named in skip stay empty. Lists stay as they are.</summary>
    public static T Fill<T>(T component, params string[] skip) where T : Component
    {
        Fill(component, 0, skip);
        return component;
    }

    static void Fill(Component c, int depth, string[] skip)
    {
        if (depth > 6) return;
        for (Type k = c.GetType(); k != null && k != typeof(MonoBehaviour) && k != typeof(Component); k = k.BaseType)
            foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector))
                    || f.Name.StartsWith("current") || Array.IndexOf(skip, f.Name) >= 0 || f.GetValue(c) as UnityEngine.Object != null)
                    continue;
                Type t = f.FieldType;
                if (t == typeof(UIPanel) && f.Name == "panel")
                    f.SetValue(c, c.GetComponent<UIPanel>() ?? c.gameObject.AddComponent<UIPanel>());
                else if (t == typeof(GameObject))
                    f.SetValue(c, f.Name.EndsWith("Prefab") ? Template(f.Name) : Obj(f.Name, c.transform));
                else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !typeof(MiniGameBase).IsAssignableFrom(t) && t != typeof(Transform))
                {
                    Component part = (f.Name.EndsWith("Prefab") ? Template(f.Name, t) : Obj(f.Name, c.transform, t)).GetComponent(t);
                    f.SetValue(c, part);
                    Fill(part, depth + 1, new string[0]);
                }
                else if (t == typeof(Transform))
                    f.SetValue(c, Obj(f.Name, c.transform).transform);
            }
    }

    /// <summary>n children of one component type under parent, named prefix0..prefix(n-1), filled.</summary>
    public static List<T> Many<T>(string prefix, Transform parent, int n) where T : Component
    {
        var list = new List<T>();
        for (int i = 0; i < n; i++) list.Add(Fill(Add<T>(prefix + i, parent)));
        return list;
    }
}
