// Stand-in for LeanTween: one running tween, its settings and its per-frame step.
using UnityEngine;

public class LTDescr
{
    internal enum Kind { Move, MoveLocal, Scale, RotateAroundLocal, Value }

    readonly Kind kind;
    readonly GameObject gameObject;
    readonly float time;
    Vector3 from;
    Vector3 to;             // for RotateAroundLocal x is the angle, for Value x is the end value
    Vector3 axis;
    Quaternion startRotation;
    bool started;
    float passed;
    LeanTweenType ease = LeanTweenType.linear;
    int loopCount;          // 0 or 1: play once; n > 1: play n times; < 0: forever
    System.Action onComplete;
    System.Action<float> onUpdate;

    internal LTDescr(Kind kind, GameObject gameObject, Vector3 from, Vector3 to, Vector3 axis, float time)
    {
        this.kind = kind;
        this.gameObject = gameObject;
        this.from = from;
        this.to = to;
        this.axis = axis;
        this.time = time;
    }

    /// <summary>
    /// Returns nothing here, so it must end a chain, whereas LeanTween's setOnComplete returns the
    /// LTDescr.
    /// </summary>
    public void setOnComplete(System.Action onComplete)
    {
        this.onComplete = onComplete;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setLoopClamp()
    {
        if (loopCount == 0) loopCount = -1;
        return this;
    }

    public LTDescr setRepeat(int repeat)
    {
        loopCount = repeat;
        return this;
    }

    /// <summary>
    /// Also returns nothing, where LeanTween's setTo returns the LTDescr; the new target applies
    /// from the next step, eased from the same start.
    /// </summary>
    public void setTo(Vector3 to)
    {
        this.to = to;
    }

    public LTDescr setOnUpdate(System.Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    // Advances the tween; returns true when it is over (finished or its object destroyed).
    internal bool Step(float deltaTime)
    {
        if (gameObject == null) return true;
        Transform trans = gameObject.transform;
        if (!started)
        {
            started = true;
            if (kind == Kind.Move) from = trans.position;
            else if (kind == Kind.MoveLocal) from = trans.localPosition;
            else if (kind == Kind.Scale) from = trans.localScale;
            else if (kind == Kind.RotateAroundLocal) startRotation = trans.localRotation;
        }

        passed += deltaTime;
        float ratio = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
        Apply(trans, Ease(ratio));
        if (ratio < 1f) return false;

        if (loopCount > 1 || loopCount < 0)
        {
            if (loopCount > 0) loopCount--;
            passed = 0f;
            return false;
        }

        if (onComplete != null) onComplete();
        return true;
    }

    void Apply(Transform trans, float t)
    {
        switch (kind)
        {
            case Kind.Move:
                trans.position = from + (to - from) * t;
                break;
            case Kind.MoveLocal:
                trans.localPosition = from + (to - from) * t;
                break;
            case Kind.Scale:
                trans.localScale = from + (to - from) * t;
                break;
            case Kind.RotateAroundLocal:
                trans.localRotation = startRotation * Quaternion.AngleAxis(to.x * t, axis);
                break;
            case Kind.Value:
                if (onUpdate != null) onUpdate(from.x + (to.x - from.x) * t);
                break;
        }
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeOutQuad:
                return 1f - (1f - t) * (1f - t);
            case LeanTweenType.easeShake:
                // One swing out, back, and home again, dying down: ends where it started.
                return Mathf.Sin(t * Mathf.PI * 2f) * (1f - t);
            default:
                return t;
        }
    }
}
