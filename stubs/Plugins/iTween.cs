// Stand-in for iTween (Pixelplacement): each running tween is an iTween component on its target, advanced by its Update.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only two ease types exist here; iTween itself offers many, such as easeInOutSine and spring.
    /// </summary>
    public enum EaseType { easeOutExpo, linear }

    static readonly List<iTween> running = new List<iTween>();
    int kind;                       // 0 move, 1 rotate, 2 scale
    bool local;
    Vector3 from, to;
    float time, passed;
    EaseType ease;
    string done;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, 0, (Vector3)args["position"], args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, 1, (Vector3)args["rotation"], args);
    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Launch(target, 2, scale, Hash("time", time));
    public static void Stop(GameObject target) => End(target, -1);

    // Ends target's tweens of one kind (-1: all) without oncomplete.
    static void End(GameObject target, int kind)
    {
        running.RemoveAll(t => t == null);
        foreach (var t in running.FindAll(t => t.gameObject == target && (kind < 0 || t.kind == kind))) t.Finish();
    }

    static void Launch(GameObject go, int kind, Vector3 to, Hashtable a)
    {
        End(go, kind);
        var t = go.AddComponent<iTween>();
        t.kind = kind;
        t.local = a["islocal"] is bool b && b;
        // Only a float time is read, so an int or double means 1 second, while iTween converts
        // those. Keys such as delay, speed and looptype are ignored.
        t.time = a["time"] is float f ? f : 1f;
        t.ease = a["easetype"] is EaseType e ? e : EaseType.easeOutExpo;
        t.done = a["oncomplete"] as string;
        t.from = t.Get();
        t.to = kind != 1 ? to : new Vector3(Short(t.from.x, to.x), Short(t.from.y, to.y), Short(t.from.z, to.z));
        running.Add(t);
    }

    static float Short(float a, float b) => a + Mathf.DeltaAngle(a, b);

    void Finish()
    {
        running.Remove(this);
        enabled = false;
        Destroy(this);
    }

    Vector3 Get()
    {
        var t = transform;
        return kind == 2 ? t.localScale : kind == 1 ? (local ? t.localEulerAngles : t.eulerAngles) : local ? t.localPosition : t.position;
    }

    void Update()
    {
        passed += Time.deltaTime;
        float r = passed >= time ? 1 : passed / time;
        if (ease == EaseType.easeOutExpo && r < 1) r = 1 - System.MathF.Pow(2, -10 * r);
        var v = from + (to - from) * r;
        var t = transform;
        if (kind == 2) t.localScale = v;
        else if (kind == 1) { if (local) t.localEulerAngles = v; else t.eulerAngles = v; }
        else if (local) t.localPosition = v;
        else t.position = v;
        if (r < 1) return;
        Finish();
        if (done != null) SendMessage(done, SendMessageOptions.DontRequireReceiver);
    }
}
