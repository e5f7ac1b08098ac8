// Stand-in for LeanTween (Dented Pixel, global namespace): LeanTween, LTDescr, LeanTweenType. Tweens really run, advanced on each frame step.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { linear, easeInOutQuad }

public class LTDescr
{
    public Action onComplete;
    internal GameObject go;
    internal float time, passed;
    internal Func<Action<float>> init_;
    internal Action<float> apply, onUpdateFloat;
    internal bool ignoreTimeScale, backwards;
    internal int loopCount = 1;
    internal LeanTweenType ease = LeanTweenType.linear;

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { ignoreTimeScale = useUnScaledTime; return this; }
    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setLoopPingPong(int loops) { loopCount = loops == -1 ? -1 : loops * 2; return this; }
    public void init() { apply = init_(); }

    /// <summary>
    /// Only linear and easeInOutQuad curves are computed here; LeanTween itself offers many more
    /// ease types.
    /// </summary>
    internal float Ease(float t) => ease != LeanTweenType.easeInOutQuad ? t : t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;

    // Advances by dt; returns true when finished.
    internal bool Update(float dt)
    {
        if (apply == null) init();
        passed += ignoreTimeScale ? dt : dt * Time.timeScale;
        float ratio = time <= 0 ? 1 : Math.Min(passed / time, 1);
        float v = Ease(backwards ? 1 - ratio : ratio);
        apply(v);
        if (ratio < 1) return false;
        if (loopCount == 1) return true;
        if (loopCount > 1) loopCount--;
        backwards = !backwards;
        passed = 0;
        return false;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    /// <summary>
    /// Tweens advance only when Engine.Ticked fires, by the dt it passes, scaled by Time.timeScale
    /// unless setIgnoreTimeScale(true) is used. LeanTween itself steps them from its own per-frame
    /// update.
    /// </summary>
    static LeanTween() { Engine.Ticked += Tick; }

    static void Tick(float dt)
    {
        foreach (var t in tweens.ToArray())
        {
            if (!tweens.Contains(t)) continue;
            // A tween whose GameObject was destroyed is dropped without calling onComplete.
            if (t.go == null) { tweens.Remove(t); continue; }
            if (!t.Update(dt)) continue;
            tweens.Remove(t);
            t.onComplete?.Invoke();
        }
    }

    static LTDescr Add(GameObject go, float time, Func<Action<float>> init)
    {
        var d = new LTDescr { go = go, time = time, init_ = init };
        tweens.Add(d);
        return d;
    }

    static float Lerp(float a, float b, float t) => a + (b - a) * t;
    static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

    static float ClosestRot(float from, float to)
    {
        float minus = -(360 - to), plus = 360 + to;
        float d = Math.Abs(to - from), dm = Math.Abs(minus - from), dp = Math.Abs(plus - from);
        return d < dm && d < dp ? to : dm < dp ? minus : plus;
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr d = null;
        return d = Add(gameObject, time, () => r => d.onUpdateFloat?.Invoke(Lerp(from, to, r)));
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
        => value(gameObject, from, to, time).setOnUpdate(callOnUpdate);

    public static LTDescr value(GameObject gameObject, Action<Vector2> callOnUpdate, Vector2 from, Vector2 to, float time)
        => Add(gameObject, time, () => r => callOnUpdate(Vector2.LerpUnclamped(from, to, r)));

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
        => Add(gameObject, time, () => { var t = gameObject.transform; var a = t.position; return r => t.position = Lerp(a, to, r); });

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
        => Add(gameObject, time, () => { var t = gameObject.transform; var a = t.localPosition; return r => t.localPosition = Lerp(a, to, r); });

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
        => Add(gameObject, time, () =>
        {
            var t = gameObject.transform; var a = t.localPosition.y;
            return r => { var p = t.localPosition; p.y = Lerp(a, to, r); t.localPosition = p; };
        });

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
        => Add(gameObject, time, () => { var t = gameObject.transform; var a = t.localScale; return r => t.localScale = Lerp(a, to, r); });

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
        => Add(gameObject, time, () =>
        {
            var t = gameObject.transform; var a = t.eulerAngles;
            var b = new Vector3(ClosestRot(a.x, to.x), ClosestRot(a.y, to.y), ClosestRot(a.z, to.z));
            return r => t.eulerAngles = Lerp(a, b, r);
        });

    static LTDescr RotateAxis(GameObject gameObject, int axis, float to, float time)
        => Add(gameObject, time, () =>
        {
            var t = gameObject.transform; float a = t.eulerAngles[axis], b = ClosestRot(a, to);
            return r => { var e = t.eulerAngles; e[axis] = Lerp(a, b, r); t.eulerAngles = e; };
        });

    public static LTDescr rotateX(GameObject gameObject, float to, float time) => RotateAxis(gameObject, 0, to, time);
    public static LTDescr rotateY(GameObject gameObject, float to, float time) => RotateAxis(gameObject, 1, to, time);

    static LTDescr GraphicAlpha(RectTransform rectTrans, float to, float time)
        => Add(rectTrans.gameObject, time, () =>
        {
            var g = rectTrans.GetComponent<Graphic>();
            if (g == null) return r => { };
            float a = g.color.a;
            return r => { var c = g.color; c.a = Lerp(a, to, r); g.color = c; };
        });

    public static LTDescr alpha(RectTransform rectTrans, float to, float time) => GraphicAlpha(rectTrans, to, time);
    public static LTDescr textAlpha(RectTransform rectTransform, float to, float time) => GraphicAlpha(rectTransform, to, time);

    public static LTDescr color(GameObject gameObject, Color to, float time)
        => Add(gameObject, time, () =>
        {
            var ren = gameObject.GetComponent<Renderer>();
            if (ren == null) return r => { };
            var a = ren.material.color;
            return r => ren.material.color = new Color(Lerp(a.r, to.r, r), Lerp(a.g, to.g, r), Lerp(a.b, to.b, r), Lerp(a.a, to.a, r));
        });

    public static void cancel(GameObject gameObject) => cancel(gameObject, false);

    public static void cancel(GameObject gameObject, bool callOnComplete)
    {
        foreach (var t in tweens.FindAll(t => t.go == gameObject))
        {
            tweens.Remove(t);
            if (callOnComplete) t.onComplete?.Invoke();
        }
    }
}
