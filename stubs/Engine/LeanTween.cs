// Stand-in for the LeanTween plug-in: value, move, rotate and scale tweens tied to a GameObject, advanced once per frame by the host.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInCirc, easeOutCirc, easeInOutCirc, easeOutBounce, easeOutElastic, pingPong }

public class LTDescr
{
    public int id;
    internal GameObject gameObject;
    internal float time, passed, delay;
    internal int direction = 1;
    internal bool useEstimatedTime, pingPong, paused, started, done;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action begin;          // reads the start values once the delay is over
    internal Action<float> apply;    // applies the eased ratio
    internal Action<float> onUpdateFloat;
    internal Action<Color> onUpdateColor;
    internal Action<Color, object> onUpdateColorParam;
    internal object onUpdateParam;
    internal Action onComplete;

    public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Color, object> onUpdate) { onUpdateColorParam = onUpdate; return this; }
    public LTDescr setOnUpdateParam(object param) { onUpdateParam = param; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setLoopType(LeanTweenType loopType) { pingPong = loopType == LeanTweenType.pingPong; return this; }
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { this.useEstimatedTime = useEstimatedTime; return this; }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int lastId, hookGeneration = int.MinValue;

    /// <summary>
    /// Unlike LeanTween's init, which sets up its tween pool and its own update object, this only
    /// ties update to the host's frame; calling it is optional here, because every add does the
    /// same through hook.
    /// </summary>
    public static void init() { hook(); }

    /// <summary>Registers the frame update once per host generation; tweens of an earlier world are dropped.</summary>
    static void hook()
    {
        if (hookGeneration == Host.generation) return;
        hookGeneration = Host.generation;
        tweens.Clear();
        Host.addFrameHook(update);
    }

    static LTDescr add(GameObject gameObject, float time)
    {
        hook();
        LTDescr d = new LTDescr { id = ++lastId, gameObject = gameObject, time = time };
        tweens.Add(d);
        return d;
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr d = add(gameObject, time);
        d.apply = r => { if (d.onUpdateFloat != null) d.onUpdateFloat(from + (to - from) * r); };
        return d;
    }
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return value(gameObject, from, to, time).setOnUpdate(callOnUpdate);
    }
    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        LTDescr d = add(gameObject, time);
        d.apply = r =>
        {
            Color c = from + (to - from) * r;
            if (d.onUpdateColor != null) d.onUpdateColor(c);
            if (d.onUpdateColorParam != null) d.onUpdateColorParam(c, d.onUpdateParam);
        };
        return d;
    }
    public static LTDescr value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time)
    {
        return value(gameObject, from, to, time).setOnUpdate(callOnUpdate);
    }
    public static LTDescr value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time)
    {
        LTDescr d = add(gameObject, time);
        d.apply = r => callOnUpdate(Vector3.LerpUnclamped(from, to, r));
        return d;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return lerp(gameObject, time, () => t.position, v => t.position = v, to);
    }
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return local(gameObject, to, time, 0, false); }
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return local(gameObject, to, time, 1, false); }
    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time) { return local(gameObject, to, time, 2, false); }
    public static LTDescr scaleX(GameObject gameObject, float to, float time) { return local(gameObject, to, time, 0, true); }
    public static LTDescr scaleZ(GameObject gameObject, float to, float time) { return local(gameObject, to, time, 2, true); }
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return lerp(gameObject, time, () => t.localScale, v => t.localScale = v, to);
    }
    /// <summary>Turns the local Euler angles straight from their current values to the given ones.</summary>
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return lerp(gameObject, time, () => t.localEulerAngles, v => t.localEulerAngles = v, to);
    }

    /// <summary>Tweens a vector from the value it holds when the tween starts.</summary>
    static LTDescr lerp(GameObject gameObject, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
    {
        LTDescr d = add(gameObject, time);
        Vector3 from = Vector3.zero;
        d.begin = () => from = get();
        d.apply = r => set(Vector3.LerpUnclamped(from, to, r));
        return d;
    }

    /// <summary>Tweens one axis of localPosition, or of localScale.</summary>
    static LTDescr local(GameObject gameObject, float to, float time, int axis, bool scale)
    {
        LTDescr d = add(gameObject, time);
        Transform t = gameObject.transform;
        float from = 0f;
        d.begin = () => from = (scale ? t.localScale : t.localPosition)[axis];
        d.apply = r =>
        {
            Vector3 v = scale ? t.localScale : t.localPosition;
            v[axis] = from + (to - from) * r;
            if (scale) t.localScale = v; else t.localPosition = v;
        };
        return d;
    }

    /// <summary>Turns the local z angle to the given one, the short way round.</summary>
    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        LTDescr d = add(gameObject, time);
        Transform t = gameObject.transform;
        float from = 0f;
        d.begin = () => from = to + Mathf.DeltaAngle(to, t.localEulerAngles.z);
        d.apply = r =>
        {
            Vector3 e = t.localEulerAngles;
            e.z = from + (to - from) * r;
            t.localEulerAngles = e;
        };
        return d;
    }

    /// <summary>Turns by the given degrees about a local axis, from the rotation held when it starts.</summary>
    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        LTDescr d = LeanTween.add(gameObject, time);
        Transform t = gameObject.transform;
        Quaternion from = Quaternion.identity;
        d.begin = () => from = t.localRotation;
        d.apply = r => t.localRotation = from * Quaternion.AngleAxis(add * r, axis);
        return d;
    }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        return add(gameObject, delayTime).setOnComplete(callback);
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr d in tweens) if (ReferenceEquals(d.gameObject, gameObject)) d.done = true;
        tweens.RemoveAll(d => d.done);
    }

    public static bool isTweening(GameObject gameObject)
    {
        return tweens.Exists(d => !d.done && ReferenceEquals(d.gameObject, gameObject));
    }

    public static void pause(int id) { foreach (LTDescr d in tweens) if (d.id == id) d.paused = true; }
    public static void resume(int id) { foreach (LTDescr d in tweens) if (d.id == id) d.paused = false; }

    /// <summary>One frame: each tween waits out its delay, moves on by the frame's time and, at its end, calls onComplete.</summary>
    static void update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.done) continue;
            if (d.gameObject == null) { d.done = true; continue; }
            if (d.paused) continue;
            float dt = d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
            if (d.delay > 0f)
            {
                d.delay -= dt;
                if (d.delay > 0f) continue;
                dt = -d.delay;
                d.delay = 0f;
            }
            if (!d.started) { d.started = true; if (d.begin != null) d.begin(); }
            d.passed += dt;
            if (d.pingPong && d.time > 0f)
                while (d.passed >= d.time) { d.passed -= d.time; d.direction = -d.direction; }
            float ratio = d.time > 0f ? Math.Min(d.passed / d.time, 1f) : 1f;
            if (d.direction < 0) ratio = 1f - ratio;
            if (d.apply != null) d.apply(ease(d.ease, ratio));
            if (!d.pingPong && ratio >= 1f)
            {
                d.done = true;
                if (d.onComplete != null) d.onComplete();
            }
        }
        tweens.RemoveAll(d => d.done);
    }

    internal static float ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInCirc: return 1f - MathF.Sqrt(1f - t * t);
            case LeanTweenType.easeOutCirc: return MathF.Sqrt(1f - (t - 1f) * (t - 1f));
            case LeanTweenType.easeInOutCirc:
                return t < 0.5f ? (1f - MathF.Sqrt(1f - 4f * t * t)) / 2f : (MathF.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f) / 2f;
            case LeanTweenType.easeOutBounce:
                const float n = 7.5625f, w = 2.75f;
                if (t < 1f / w) return n * t * t;
                if (t < 2f / w) { t -= 1.5f / w; return n * t * t + 0.75f; }
                if (t < 2.5f / w) { t -= 2.25f / w; return n * t * t + 0.9375f; }
                t -= 2.625f / w; return n * t * t + 0.984375f;
            case LeanTweenType.easeOutElastic:
                return t <= 0f || t >= 1f ? t : MathF.Pow(2f, -10f * t) * MathF.Sin((t * 10f - 0.75f) * 2f * MathF.PI / 3f) + 1f;
            default: return t;
        }
    }
}
