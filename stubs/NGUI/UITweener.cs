// Stand-in for NGUI: the base of tweens that run over frames and call onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public static UITweener current;

    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public float duration = 1f;

    float mFactor;

    protected abstract void OnUpdate(float factor);

    // Adds the tweener to go or reuses the one there, and starts it again from the beginning.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.enabled = true;
        return comp;
    }

    void Update()
    {
        mFactor = duration > 0f ? Mathf.Clamp01(mFactor + Time.deltaTime / duration) : 1f;
        OnUpdate(mFactor);
        if (mFactor < 1f) return;

        UITweener before = current;
        current = this;
        foreach (EventDelegate d in new List<EventDelegate>(onFinished))
        {
            if (d != null) d.Execute();
        }
        current = before;

        // A callback may have started this tweener again.
        if (mFactor >= 1f) enabled = false;
    }
}
