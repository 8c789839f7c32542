// Stand-in for NGUI: tweens the alpha of the UIWidget on its object from its current value.
using UnityEngine;

public class TweenAlpha : UITweener
{
    float from = 1f;
    float to = 1f;
    UIWidget widget;

    protected override void OnUpdate(float factor)
    {
        if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.widget = go.GetComponent<UIWidget>();
        comp.from = comp.widget != null ? comp.widget.alpha : 1f;
        comp.to = alpha;
        return comp;
    }
}
