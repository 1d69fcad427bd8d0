// Stands in for the LeanTween library: one tween, with the settings the game chains on it.
using System;
using UnityEngine;

public class LTDescr
{
    private const float Overshoot = 1.70158f;

    internal GameObject target;
    internal bool hasTarget, started, back, destroyOnComplete, pingPong, estimatedTime;
    internal float time, delay, passed;
    internal Func<Action<float>> start;
    private Action<float> apply;
    private LeanTweenType ease = LeanTweenType.linear;
    private AnimationCurve curve;
    private Action onComplete;
    private Action<object> onCompleteObject;

    public int id { get; internal set; }
    /// <summary>
    /// In LeanTween the unique id also packs a reuse counter in its upper bits, so it differs from
    /// id; in this stub it is simply id.
    /// </summary>
    public int uniqueId { get { return id; } }

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }

    public LTDescr setEase(AnimationCurve easeCurve)
    {
        curve = easeCurve;
        ease = LeanTweenType.animationCurve;
        return this;
    }

    public LTDescr setEaseInQuad() { return setEase(LeanTweenType.easeInQuad); }
    public LTDescr setEaseOutCubic() { return setEase(LeanTweenType.easeOutCubic); }
    public LTDescr setEaseOutBounce() { return setEase(LeanTweenType.easeOutBounce); }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete) { onCompleteObject = onComplete; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setDestroyOnComplete(bool doesDestroy) { destroyOnComplete = doesDestroy; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { estimatedTime = useEstimatedTime; return this; }

    // Moves the tween on by dt seconds; true once it has ended (onComplete then runs).
    internal bool Step(float dt)
    {
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
                return false;
            dt = -delay;
        }
        if (!started)
        {
            started = true;
            apply = start();
        }
        passed += dt;
        float t = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
        apply(Ease(back ? 1f - t : t));
        if (t < 1f)
            return false;
        if (pingPong)
        {
            passed = 0f;
            back = !back;
            return false;
        }
        return true;
    }

    internal void Complete()
    {
        if (onComplete != null)
            onComplete();
        if (onCompleteObject != null)
            onCompleteObject(null);
        if (destroyOnComplete && target != null)
            UnityEngine.Object.Destroy(target);
    }

    // Ratio 0..1 of the way from start to end; Back and Bounce overshoot.
    private float Ease(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return -t * (t - 2f);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -2f * t * t + 4f * t - 1f;
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutCubic: t -= 1f; return t * t * t + 1f;
            case LeanTweenType.easeOutQuart: t -= 1f; return 1f - t * t * t * t;
            case LeanTweenType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case LeanTweenType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
            case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case LeanTweenType.easeInBack: return t * t * ((Overshoot + 1f) * t - Overshoot);
            case LeanTweenType.easeOutBack: t -= 1f; return t * t * ((Overshoot + 1f) * t + Overshoot) + 1f;
            case LeanTweenType.easeInOutBack:
                float s = Overshoot * 1.525f;
                t *= 2f;
                if (t < 1f)
                    return 0.5f * t * t * ((s + 1f) * t - s);
                t -= 2f;
                return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
            case LeanTweenType.easeOutBounce:
                if (t < 1f / 2.75f) return 7.5625f * t * t;
                if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f;
                return 7.5625f * t * t + 0.984375f;
            case LeanTweenType.animationCurve: return curve != null ? curve.Evaluate(t) : t;
            // Ease types not listed here, such as easeOutElastic or easeInOutCubic, move linearly
            // in this stub, while LeanTween gives each its own curve.
            default: return t;
        }
    }
}
