// Stand-in for LeanTween 2.x (Dented Pixel): tweens run by a hidden "~LeanTween" runner object, one step a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only four ease types exist here; LeanTween itself has many more, such as easeOutQuad and
/// easeInOutBack.
/// </summary>
public enum LeanTweenType { linear, easeOutSine, easeInOutSine, easeInOutExpo }

public class LTDescr
{
    internal GameObject go;
    internal int kind, axis = -1;   // kind: 0 position, 1 localPosition, 2 localScale, 3 eulerAngles, 4 localEulerAngles; axis: -1 all, 0 x, 1 y
    internal Vector3 from, to;
    internal float time, delay, passed;
    internal Action done;
    bool started;
    int loop;                       // 0 once, 1 ping-pong, 2 clamp
    LeanTweenType ease;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setLoopPingPong() { loop = 1; return this; }
    public LTDescr setLoopClamp() { loop = 2; return this; }
    public LTDescr setOnComplete(Action onComplete) { done = onComplete; return this; }
    /// <summary>
    /// The callback always gets null; LeanTween passes the value given to setOnCompleteParam, which
    /// this class lacks.
    /// </summary>
    public LTDescr setOnComplete(Action<object> onComplete) { done = () => onComplete(null); return this; }

    // Advances by dt; true when a non-looping tween has ended.
    internal bool Step(float dt)
    {
        if (!started)
        {
            if ((delay -= dt) > 0) return false;
            dt = -delay;
            started = true;
            from = Get();
            if (kind >= 3) to = new Vector3(Short(from.x, to.x), Short(from.y, to.y), Short(from.z, to.z));
        }
        passed += dt;
        float r = loop == 1 ? 1 - Math.Abs(passed % (2 * time) / time - 1)
                : loop == 2 ? passed % time / time : Math.Min(passed / time, 1);
        Set(from + (to - from) * Ease(r));
        return loop == 0 && passed >= time;
    }

    static float Short(float a, float b) => a + Mathf.DeltaAngle(a, b);

    float Ease(float r)
    {
        if (r <= 0 || r >= 1) return r <= 0 ? 0 : 1;
        switch (ease)
        {
            case LeanTweenType.easeOutSine: return MathF.Sin(r * MathF.PI / 2);
            case LeanTweenType.easeInOutSine: return (1 - MathF.Cos(r * MathF.PI)) / 2;
            case LeanTweenType.easeInOutExpo: return r < 0.5f ? MathF.Pow(2, 20 * r - 10) / 2 : 1 - MathF.Pow(2, 10 - 20 * r) / 2;
            default: return r;
        }
    }

    Vector3 Get()
    {
        var t = go.transform;
        return kind == 0 ? t.position : kind == 1 ? t.localPosition : kind == 2 ? t.localScale : kind == 3 ? t.eulerAngles : t.localEulerAngles;
    }

    void Set(Vector3 v)
    {
        if (axis >= 0) { var c = Get(); if (axis == 0) c.x = v.x; else c.y = v.y; v = c; }
        var t = go.transform;
        switch (kind)
        {
            case 0: t.position = v; break;
            case 1: t.localPosition = v; break;
            case 2: t.localScale = v; break;
            case 3: t.eulerAngles = v; break;
            default: t.localEulerAngles = v; break;
        }
    }
}

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween runner;

    static LTDescr Add(GameObject go, int kind, int axis, Vector3 to, float time)
    {
        if (runner == null) runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        var d = new LTDescr { go = go, kind = kind, axis = axis, to = to, time = time };
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) => Add(gameObject, 0, -1, to, time);
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) => Add(gameObject, 1, -1, to, time);
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) => Add(gameObject, 1, 0, new Vector3(to, 0, 0), time);
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) => Add(gameObject, 1, 1, new Vector3(0, to, 0), time);
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) => Add(gameObject, 2, -1, to, time);
    public static LTDescr scaleX(GameObject gameObject, float to, float time) => Add(gameObject, 2, 0, new Vector3(to, 0, 0), time);
    public static LTDescr rotateX(GameObject gameObject, float to, float time) => Add(gameObject, 3, 0, new Vector3(to, 0, 0), time);
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) => Add(gameObject, 4, -1, to, time);
    public static void cancel(GameObject gameObject) => tweens.RemoveAll(d => d.go == gameObject);

    void Update()
    {
        if (this != runner) return;
        // A copy: callbacks may start, cancel or destroy.
        foreach (var d in tweens.ToArray())
        {
            if (!tweens.Contains(d)) continue;
            if (d.go == null) tweens.Remove(d);
            else if (d.Step(Time.deltaTime)) { tweens.Remove(d); d.done?.Invoke(); }
        }
    }
}
