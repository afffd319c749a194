// Stand-in for iTween (an asset's tween library): moves and scales an object over time, linear easing.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring, easeOutBounce }
    public enum LoopType { none, pingPong }

    string kind;
    Hashtable args;
    float delay, time, elapsed;
    bool running, pingPong;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "from", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punch", args); }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = Number(args, "time", 1);
        tween.delay = Number(args, "delay", 0);
        tween.pingPong = args.ContainsKey("LoopType") && (LoopType)args["LoopType"] == LoopType.pingPong;
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;
    }

    Vector3 Value()
    {
        return kind == "scale" || kind == "punch" ? transform.localScale : transform.position;
    }

    void Apply(Vector3 v)
    {
        if (kind == "scale" || kind == "punch")
            transform.localScale = v;
        else
            transform.position = v;
    }

    void Begin()
    {
        foreach (iTween other in GetComponents())
            if (other != this && other.running && (other.kind == "scale") == (kind == "scale") && (other.kind == "punch") == (kind == "punch"))
            {
                if (kind == "punch")
                    other.Apply(other.from);
                other.enabled = false;
                Destroy(other);
            }
        running = true;
        from = Value();
        Vector3 given = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
        to = kind == "punch" ? new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0)) : given;
        if (kind == "from")
        {
            to = from;
            from = given;
            Apply(from);
        }
    }

    iTween[] GetComponents()
    {
        System.Collections.Generic.List<iTween> list = new System.Collections.Generic.List<iTween>();
        foreach (Component c in gameObject.components)
            if (c is iTween t)
                list.Add(t);
        return list.ToArray();
    }

    void Update()
    {
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0)
                return;
            Begin();
        }
        elapsed += Time.deltaTime;
        float p = Mathf.Clamp01(elapsed / time);
        if (kind == "punch")
            Apply(from + to * Mathf.Sin(p * Mathf.PI));
        else
            Apply(from + (to - from) * p);
        if (p < 1)
            return;
        if (pingPong)
        {
            elapsed = 0;
            Vector3 back = from;
            from = to;
            to = back;
            return;
        }
        // The tween ends with no callback. The stub reads only time, delay, x, y, z and LoopType,
        // so keys such as oncomplete, which iTween calls, are ignored.
        Destroy(this);
    }
}
