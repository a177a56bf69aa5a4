// The host's input and screen: what Unity, NGUI and FingerGestures deliver to the scripts, driven by typed
// commands (or by tests). Physics is not simulated: collisions and triggers are reported by command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>Registers the scenes, loads "Logo" and runs frames until the main menu is up.</summary>
    public static void Boot()
    {
        Scenes.Register();
        SceneManager.LoadScene("Logo");
        for (int i = 0; i < 30 * 30 && SceneManager.GetActiveScene().name != "GameFinal"; i++) FrameLoop.Step();
        FrameLoop.Run(2f);
    }

    public static void Wait(float seconds) { FrameLoop.Run(seconds); }

    /// <summary>The active object at that path ("Name" or "Parent/Child"; "[n]" at the end picks the n-th,
    /// from 0, of the objects at that path), or null.</summary>
    public static GameObject Find(string path)
    {
        int n = 0;
        Match index = Regex.Match(path, @"^(.*)\[(\d+)\]$");
        if (index.Success) { path = index.Groups[1].Value; n = int.Parse(index.Groups[2].Value); }
        List<GameObject> all = FindAll(path);
        return n < all.Count ? all[n] : null;
    }

    /// <summary>The active objects at that path, in the hierarchy's order.</summary>
    static List<GameObject> FindAll(string path)
    {
        var found = new List<GameObject>();
        string[] parts = path.Split('/');
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            Transform at = t;
            int i = parts.Length - 1;
            while (i >= 0 && at != null && at.name == parts[i]) { at = at.parent; i--; }
            if (i < 0) found.Add(t.gameObject);
        }
        return found;
    }

    static GameObject Need(string path)
    {
        GameObject go = Find(path);
        if (go == null) throw new ArgumentException("no active object " + path);
        return go;
    }

    /// <summary>What an NGUI button does: OnClick on the object, or the public method it is wired to
    /// ("Type.Method", with the arguments set on the button: numbers, words, enum names or object paths).
    /// NGUI touches only an enabled collider.</summary>
    public static void Click(string path, string handler = null, params string[] args)
    {
        GameObject go = Need(path);
        Collider collider = go.GetComponent<Collider>();
        if (collider != null && !collider.enabled) throw new ArgumentException("no enabled collider on " + path);
        if (handler == null)
        {
            go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            return;
        }
        string[] parts = handler.Split('.');
        MonoBehaviour target = FindHandler(go, parts[0]);
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == parts[1] && !m.IsSpecialName && m.GetParameters().Length == args.Length);
        if (method == null) throw new ArgumentException("no public method " + handler + " taking " + args.Length + " arguments");
        ParameterInfo[] ps = method.GetParameters();
        object result = method.Invoke(target, args.Select((a, i) => Convert(a, ps[i].ParameterType)).ToArray());
        if (result is System.Collections.IEnumerator) target.StartCoroutine((System.Collections.IEnumerator)result);
    }

    /// <summary>The script of that type on the object or the nearest one above it.</summary>
    static MonoBehaviour FindHandler(GameObject go, string typeName)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
            foreach (MonoBehaviour b in t.GetComponents<MonoBehaviour>())
                for (Type k = b.GetType(); k != null; k = k.BaseType)
                    if (k.Name == typeName) return b;
        // A button may be wired to a script elsewhere in the scene, inactive ones included (not prefabs).
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            if (root.name != "Prefabs")
                foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>(true))
                    if (b.GetType().Name == typeName) return b;
        throw new ArgumentException("no " + typeName + " for " + go.name);
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(string)) return arg;
        if (type == typeof(int)) return int.Parse(arg, CultureInfo.InvariantCulture);
        if (type == typeof(float)) return float.Parse(arg, CultureInfo.InvariantCulture);
        if (type == typeof(bool)) return bool.Parse(arg);
        if (type.IsEnum) return Enum.Parse(type, arg);
        GameObject go = Need(arg);
        return type == typeof(GameObject) ? (object)go : go.GetComponent(type);
    }

    /// <summary>NGUI's press, drag and release on the object under the finger.</summary>
    public static void Press(string path, bool pressed) { Need(path).SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver); }

    public static void DragUI(string path, float dx, float dy)
    {
        GameObject go = Need(path);
        go.SendMessage("OnDragStart", null, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnDrag", new Vector2(dx, dy), SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnDragEnd", null, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>A FingerGestures message: to the selected object and each object above it, as the
    /// recognizer on the minigame and the selection would both receive it.</summary>
    static void Gesture(GameObject selection, string message, object gesture)
    {
        var sent = new HashSet<GameObject>();
        for (Transform t = selection.transform; t != null; t = t.parent)
            if (sent.Add(t.gameObject)) t.gameObject.SendMessage(message, gesture, SendMessageOptions.DontRequireReceiver);
        foreach (MiniGameBase m in UnityEngine.Object.FindObjectsOfType<MiniGameBase>())
            if (sent.Add(m.gameObject)) m.gameObject.SendMessage(message, gesture, SendMessageOptions.DontRequireReceiver);
    }

    static Vector2 ScreenPoint(GameObject go)
    {
        Camera cam = Camera.main;
        Vector3 p = go.transform.position;
        if (cam == null) return p;
        float half = cam.orthographic ? cam.orthographicSize : 1f;
        Vector3 eye = cam.transform.position;
        return new Vector2(((p.x - eye.x) / (half * Screen.width / Screen.height) + 1) * Screen.width / 2, ((p.y - eye.y) / half + 1) * Screen.height / 2);
    }

    public static void Swipe(string path, SwipeDirection direction, float length = 300f)
    {
        GameObject go = Need(path);
        Vector2 move = direction == SwipeDirection.Up ? new Vector2(0, length) : direction == SwipeDirection.Down ? new Vector2(0, -length)
            : direction == SwipeDirection.Left ? new Vector2(-length, 0) : new Vector2(length, 0);
        Gesture(go, "OnSwipe", new SwipeGesture { Selection = go, StartSelection = go, Direction = direction, Move = move, Velocity = length * 4, Position = ScreenPoint(go) });
    }

    public static void Tap(string path)
    {
        GameObject go = Need(path);
        Gesture(go, "OnTap", new TapGesture { Selection = go, StartSelection = go, Position = ScreenPoint(go), Raycast = Hit(go) });
    }

    /// <summary>One drag event over the object (Started, Updated or Ended), the finger at point (in the
    /// world) or on the object.</summary>
    public static void Drag(string path, ContinuousGesturePhase phase, Vector3? point = null)
    {
        GameObject go = Need(path);
        ScreenRaycastData hit = Hit(go);
        if (point != null) hit.Hit3D.point = point.Value;
        Gesture(go, "OnDrag", new DragGesture { Selection = go, StartSelection = go, Phase = phase, Position = ScreenPoint(go), Raycast = hit });
    }

    public static void FingerDown(string path)
    {
        GameObject go = Need(path);
        Gesture(go, "OnFingerDown", new FingerDownEvent { Selection = go, Raycast = Hit(go) });
    }

    public static void FingerUp(string path)
    {
        GameObject go = Need(path);
        Gesture(go, "OnFingerUp", new FingerUpEvent { Selection = go, Raycast = Hit(go) });
    }

    static ScreenRaycastData Hit(GameObject go)
    {
        return new ScreenRaycastData { Hit3D = new RaycastHit { point = go.transform.position, collider = go.GetComponent<Collider>() } };
    }

    /// <summary>What the physics engine reports to both objects: "collide" or "trigger", "enter" or
    /// "exit", in 3D or (with 2d) 2D.</summary>
    public static void Contact(string kind, string a, string b, string phase = "enter")
    {
        GameObject ga = Need(a), gb = Need(b);
        bool trigger = kind.StartsWith("trigger"), flat = kind.EndsWith("2d");
        string message = (trigger ? "OnTrigger" : "OnCollision") + (phase == "exit" ? "Exit" : "Enter") + (flat ? "2D" : "");
        foreach (var pair in new[] { new[] { ga, gb }, new[] { gb, ga } })
        {
            object other;
            if (flat)
            {
                Collider2D c = pair[1].GetComponent<Collider2D>() ?? pair[1].AddComponent<Collider2D>();
                other = trigger ? (object)c : new Collision2D(c);
            }
            else
            {
                Collider c = pair[1].GetComponent<Collider>() ?? pair[1].AddComponent<Collider>();
                other = trigger ? (object)c : new Collision(c);
            }
            if (pair[0] != null) pair[0].SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>The screen: each visible panel that shows text, with the texts of its active labels.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (UIPanel panel in UnityEngine.Object.FindObjectsOfType<UIPanel>())
        {
            if (panel.alpha <= 0) continue;
            var texts = panel.GetComponentsInChildren<UILabel>()
                .Where(l => NGUITools.FindInParents<UIPanel>(l.gameObject) == panel && !string.IsNullOrEmpty(l.text) && l.alpha > 0)
                .Select(l => l.name + ": " + l.text.Replace("\n", " ")).ToList();
            if (texts.Count > 0) sb.Append('[').Append(panel.name).Append("] ").Append(string.Join(" | ", texts)).Append('\n');
        }
        return sb.ToString().TrimEnd();
    }

    /// <summary>What the screen draws: each active object under the path, or of the running minigame and its
    /// panel, by a path that finds it, with its sprite or texture, text, Spine skin and animation, line points,
    /// colour, position and z rotation.</summary>
    public static string Look(string path = null)
    {
        // Each root with the path its objects' paths start from.
        var roots = new Dictionary<GameObject, string>();
        if (path != null) roots[Need(path)] = Regex.Replace(path, @"\[\d+\]$", "");
        else
            foreach (MiniGameBase m in UnityEngine.Object.FindObjectsOfType<MiniGameBase>())
            {
                roots[m.gameObject] = m.name;
                if (m.panelBase != null) roots[m.panelBase.gameObject] = m.panelBase.name;
            }
        var sb = new StringBuilder();
        foreach (KeyValuePair<GameObject, string> root in roots)
            foreach (Transform t in root.Key.GetComponentsInChildren<Transform>())
            {
                string at = "";
                for (Transform p = t; p != root.Key.transform; p = p.parent) at = "/" + p.name + at;
                at = root.Value + at;
                List<GameObject> same = FindAll(at);
                if (same.Count > 1) at += "[" + same.IndexOf(t.gameObject) + "]";
                sb.Append(at).Append(':').Append(Drawn(t.gameObject)).Append('\n');
            }
        return sb.ToString().TrimEnd();
    }

    static string Drawn(GameObject go)
    {
        var sb = new StringBuilder();
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget is UISprite) sb.Append(" sprite ").Append(((UISprite)widget).spriteName);
        if (widget is UITexture && ((UITexture)widget).mainTexture != null) sb.Append(" texture ").Append(((UITexture)widget).mainTexture.name);
        if (widget is UILabel) sb.Append(" text \"").Append(((UILabel)widget).text.Replace("\n", " ")).Append('"');
        if (widget != null) sb.Append(" color ").Append(widget.color);
        SkeletonAnimation ske = go.GetComponent<SkeletonAnimation>();
        if (ske != null)
            sb.Append(" skin ").Append(ske.skeleton.SkinName).Append(" anim ").Append(ske.state.GetCurrent(0).Animation.Name)
                .Append(" color ").Append(ske.skeleton.GetColor());
        LineRenderer line = go.GetComponent<LineRenderer>();
        if (line != null) sb.Append(" line ").Append(string.Join(" ", line.positions)).Append(" color ").Append(line.startColor);
        sb.Append(" pos ").Append(go.transform.position);
        if (go.transform.eulerAngles.z != 0) sb.Append(" rot ").Append(Mathf.RoundToInt(go.transform.eulerAngles.z));
        return sb.ToString();
    }

    /// <summary>Runs one typed command and returns what it shows.</summary>
    public static string Run(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        try
        {
            switch (w[0])
            {
                case "wait": Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
                case "click": Click(w[1], w.Length > 2 ? w[2] : null, w.Skip(3).ToArray()); break;
                case "press": Press(w[1], w.Length < 3 || bool.Parse(w[2])); break;
                case "dragui": DragUI(w[1], F(w, 2), F(w, 3)); break;
                case "swipe": Swipe(w[1], (SwipeDirection)Enum.Parse(typeof(SwipeDirection), w[2], true)); break;
                case "tap": Tap(w[1]); break;
                case "drag": Drag(w[1], (ContinuousGesturePhase)Enum.Parse(typeof(ContinuousGesturePhase), w[2], true),
                    w.Length > 5 ? new Vector3(F(w, 3), F(w, 4), F(w, 5)) : (Vector3?)null); break;
                case "down": FingerDown(w[1]); break;
                case "up": FingerUp(w[1]); break;
                case "collide": case "trigger": case "collide2d": case "trigger2d":
                    Contact(w[0], w[1], w[2], w.Length > 3 ? w[3] : "enter"); break;
                case "type": Need(w[1]).GetComponent<UIInput>().value = string.Join(" ", w.Skip(2)); break;
                case "show": return Show();
                case "look": return Look(w.Length > 1 ? w[1] : null);
                default: return "unknown command " + w[0];
            }
        }
        catch (Exception e) when (!(e is OutOfMemoryException))
        {
            return "error: " + (e is TargetInvocationException ? e.InnerException.Message : e.Message);
        }
        return "";
    }

    static float F(string[] w, int i) { return w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : 0f; }
}
