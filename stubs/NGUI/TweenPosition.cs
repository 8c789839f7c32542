// Stand-in for NGUI: tweens transform.localPosition from its current value to a target.
using UnityEngine;

public class TweenPosition : UITweener
{
    Vector3 from;
    Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from + (to - from) * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        return comp;
    }
}
