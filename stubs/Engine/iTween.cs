// Stand-in for the iTween plug-in: ValueTo, MoveTo and MoveBy set up by Hash arguments, advanced once per frame by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
    public enum EaseType { linear, easeOutSine, easeInOutSine, easeOutExpo, easeOutBounce, easeOutElastic }
    public enum LoopType { none, pingPong }

    class Tween
    {
        public GameObject gameObject;
        public float time, passed;
        public int direction = 1;
        public EaseType ease;
        public bool pingPong, ignoreTimeScale, started, done;
        public Action begin;          // reads the start values on the first frame
        public Action<float> apply;    // applies the eased ratio
        public Action complete;
    }

    static readonly List<Tween> tweens = new List<Tween>();
    static int hookGeneration = int.MinValue;

    /// <summary>Pairs of name and value; names are matched without regard to case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return h;
    }

    /// <summary>Tweens a float from "from" to "to", sending each value to "onupdate" and the end to "oncomplete".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Tween tw = add(target, args);
        float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
        string onUpdate = args["onupdate"] as string;
        GameObject updateTarget = args["onupdatetarget"] as GameObject ?? target;
        tw.apply = r => { if (onUpdate != null) updateTarget.SendMessage(onUpdate, from + (to - from) * r); };
    }

    /// <summary>Moves to "position", or to the given "x", "y", "z", in world space or with "islocal" in local space.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Tween tw = add(target, args);
        Transform t = target.transform;
        bool isLocal = args["islocal"] is bool b && b;
        Vector3 from = Vector3.zero, to = Vector3.zero;
        tw.begin = () =>
        {
            from = isLocal ? t.localPosition : t.position;
            to = args["position"] is Vector3 p ? p : from;
            if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
            if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
            if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
        };
        tw.apply = r =>
        {
            Vector3 v = Vector3.LerpUnclamped(from, to, r);
            if (isLocal) t.localPosition = v; else t.position = v;
        };
    }

    /// <summary>Moves by "amount", or by the given "x", "y", "z", along the object's own axes.</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Tween tw = add(target, args);
        Transform t = target.transform;
        Vector3 amount = args["amount"] is Vector3 a ? a : Vector3.zero;
        if (args.ContainsKey("x")) amount.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) amount.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) amount.z = Convert.ToSingle(args["z"]);
        Vector3 moved = Vector3.zero;
        tw.apply = r =>
        {
            Vector3 now = amount * r;
            t.Translate(now - moved);
            moved = now;
        };
    }

    public static void Stop()
    {
        foreach (Tween tw in tweens) tw.done = true;
        tweens.Clear();
    }

    public static void Stop(GameObject target)
    {
        foreach (Tween tw in tweens) if (ReferenceEquals(tw.gameObject, target)) tw.done = true;
        tweens.RemoveAll(tw => tw.done);
    }

    /// <summary>Reads "time", "easetype", "looptype", "ignoretimescale", "oncomplete" and "oncompletetarget".</summary>
    static Tween add(GameObject target, Hashtable args)
    {
        if (hookGeneration != Host.generation)
        {
            hookGeneration = Host.generation;
            tweens.Clear();
            Host.addFrameHook(update);
        }
        Tween tw = new Tween { gameObject = target, time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f };
        object e = args["easetype"];
        tw.ease = e == null ? EaseType.easeOutExpo : e is EaseType et ? et : (EaseType)Enum.Parse(typeof(EaseType), (string)e);
        object l = args["looptype"];
        tw.pingPong = l != null && (l is LoopType lt ? lt : (LoopType)Enum.Parse(typeof(LoopType), (string)l)) == LoopType.pingPong;
        tw.ignoreTimeScale = args["ignoretimescale"] is bool b && b;
        string onComplete = args["oncomplete"] as string;
        GameObject completeTarget = args["oncompletetarget"] as GameObject ?? target;
        if (onComplete != null) tw.complete = () => completeTarget.SendMessage(onComplete);
        tweens.Add(tw);
        return tw;
    }

    /// <summary>One frame for every tween whose object is active; a ping-pong tween turns, and completes, at each end.</summary>
    static void update()
    {
        foreach (Tween tw in tweens.ToArray())
        {
            if (tw.done) continue;
            if (tw.gameObject == null) { tw.done = true; continue; }
            if (!tw.gameObject.activeInHierarchy) continue;
            if (!tw.started) { tw.started = true; if (tw.begin != null) tw.begin(); }
            tw.passed += tw.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            int ends = 0;
            if (tw.pingPong && tw.time > 0f)
                while (tw.passed >= tw.time) { tw.passed -= tw.time; tw.direction = -tw.direction; ends++; }
            float ratio = tw.time > 0f ? Math.Min(tw.passed / tw.time, 1f) : 1f;
            if (tw.direction < 0) ratio = 1f - ratio;
            tw.apply(ease(tw.ease, ratio));
            if (!tw.pingPong && ratio >= 1f) { tw.done = true; ends = 1; }
            for (int i = 0; i < ends && tw.complete != null && tw.gameObject != null; i++) tw.complete();
        }
        tweens.RemoveAll(tw => tw.done);
    }

    static float ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeOutSine: return MathF.Sin(t * MathF.PI / 2f);
            case EaseType.easeInOutSine: return (1f - MathF.Cos(t * MathF.PI)) / 2f;
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
            case EaseType.easeOutBounce: return LeanTween.ease(LeanTweenType.easeOutBounce, t);
            case EaseType.easeOutElastic: return LeanTween.ease(LeanTweenType.easeOutElastic, t);
            default: return t;
        }
    }
}
