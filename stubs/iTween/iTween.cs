// Stand-in for iTween: each call adds a tween component to the tweened object; on the frame loop (scaled time) it waits "delay", runs over "time" (linear for every easetype) and calls "oncomplete" by message at the end.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInBack,
        easeOutBack,
        easeInOutBack,
        easeInExpo,
        easeOutExpo,
        easeOutSine,
    }

    static readonly List<iTween> tweens = new List<iTween>();

    string type, method;
    Hashtable args;
    float time, delay, elapsed;
    bool running, stopped, local;
    Vector3 start, end;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", "to", args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", "to", args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", "to", args); }
    public static void PunchScale(GameObject target, Vector3 amount, float time) { PunchScale(target, Hash("amount", amount, "time", time)); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punch", "scale", args); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", "position", args); }
    public static void ShakeScale(GameObject target, Vector3 amount, float time) { Launch(target, "shake", "scale", Hash("amount", amount, "time", time)); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", "to", args); }

    /// <summary>Stops every tween in the scene; tweens started afterwards run.</summary>
    public static void Stop()
    {
        foreach (iTween t in tweens.ToArray()) t.Dispose();
    }

    public static void StopByName(string name)
    {
        foreach (iTween t in tweens.ToArray())
            if (name == t.args["name"] as string) t.Dispose();
    }

    /// <summary>A new tween replaces a running one of the same kind on the object; value tweens never conflict.</summary>
    static void Launch(GameObject target, string type, string method, Hashtable args)
    {
        if (type != "value")
            foreach (iTween t in tweens.ToArray())
                if (t.gameObject == target && t.type == type && t.method == method) t.Dispose();
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.method = method;
        tween.args = args;
        // A missing "time" gives one second, as in iTween, but "easetype" is never read here,
        // while iTween eases with easeOutExpo unless told otherwise.
        tween.time = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        tween.local = args["islocal"] is bool && (bool)args["islocal"];
        tweens.Add(tween);
    }

    static float Number(Hashtable args, string key, float value)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : value;
    }

    /// <summary>v with the Vector3 under key, then each of "x", "y", "z" given, put in.</summary>
    Vector3 Target(Vector3 v, string key)
    {
        if (args[key] is Vector3) v = (Vector3)args[key];
        v.x = Number(args, "x", v.x);
        v.y = Number(args, "y", v.y);
        v.z = Number(args, "z", v.z);
        return v;
    }

    Vector3 Value
    {
        get
        {
            if (type == "scale" || method == "scale") return transform.localScale;
            if (type == "rotate") return local ? transform.localEulerAngles : transform.eulerAngles;
            return local ? transform.localPosition : transform.position;
        }
        set
        {
            if (type == "scale" || method == "scale") transform.localScale = value;
            else if (type == "rotate" && local) transform.localEulerAngles = value;
            else if (type == "rotate") transform.eulerAngles = value;
            else if (local) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Update()
    {
        if (args == null || stopped) return;
        elapsed += Time.deltaTime;
        if (!running)
        {
            if (elapsed < delay) return;
            running = true;
            elapsed -= delay;
            if (type != "value")
            {
                start = Value;
                end = Target(type == "punch" || type == "shake" ? Vector3.zero : start, type == "move" ? "position" : type == "rotate" ? "rotation" : type == "scale" ? "scale" : "amount");
            }
        }
        float f = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        // Shake follows a fixed decaying sine here, whereas iTween shakes by random offsets within
        // the amount on each frame.
        if (type == "value") SendUpdate(f);
        else if (type == "punch") Value = f < 1f ? start + end * Mathf.Sin(Mathf.PI * f) : start;
        else if (type == "shake") Value = start + end * (Mathf.Sin(8f * Mathf.PI * f) * (1f - f));
        else Value = f < 1f ? Vector3.Lerp(start, end, f) : end;
        if (f < 1f) return;
        Dispose();
        if (args.Contains("oncomplete"))
        {
            GameObject target = args["oncompletetarget"] as GameObject;
            (target != null ? target : gameObject).SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>Calls "onupdate" with the value at f: an int for int from and to, else a float, Color or Vector3; the exact "to" last.</summary>
    void SendUpdate(float f)
    {
        object from = args["from"], to = args["to"], value = to;
        if (f < 1f)
        {
            if (from is int && to is int) value = Mathf.RoundToInt(Mathf.Lerp((int)from, (int)to, f));
            else if (from is Color) value = Color.Lerp((Color)from, (Color)to, f);
            else if (from is Vector3) value = Vector3.Lerp((Vector3)from, (Vector3)to, f);
            else value = Mathf.Lerp(Convert.ToSingle(from), Convert.ToSingle(to), f);
        }
        else if (!(from is int && to is int) && !(to is Color) && !(to is Vector3)) value = Convert.ToSingle(to);
        if (!args.Contains("onupdate")) return;
        GameObject target = args["onupdatetarget"] as GameObject;
        (target != null ? target : gameObject).SendMessage((string)args["onupdate"], value, SendMessageOptions.DontRequireReceiver);
    }

    void Dispose()
    {
        stopped = true;
        tweens.Remove(this);
        Destroy(this);
    }

    void OnDestroy() { tweens.Remove(this); }
}
