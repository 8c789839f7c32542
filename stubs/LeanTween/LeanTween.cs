// Stand-in for LeanTween: starts tweens of position, scale, rotation and values, run by a hidden updater.
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTweenUpdater updater;

    static LeanTween()
    {
        Engine.WorldReset += () => tweens.Clear();
    }

    public static void move(GameObject gameObject, Vector3 to, float time)
    {
        Add(new LTDescr(LTDescr.Kind.Move, gameObject, Vector3.zero, to, Vector3.zero, time));
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.MoveLocal, gameObject, Vector3.zero, to, Vector3.zero, time));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Scale, gameObject, Vector3.zero, to, Vector3.zero, time));
    }

    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Vector3 unitAxis = axis.magnitude > 0f ? axis.normalized : Vector3.up;
        return Add(new LTDescr(LTDescr.Kind.RotateAroundLocal, gameObject, Vector3.zero, new Vector3(add, 0f, 0f), unitAxis, time));
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Value, gameObject, new Vector3(from, 0f, 0f), new Vector3(to, 0f, 0f), Vector3.zero, time));
    }

    static LTDescr Add(LTDescr tween)
    {
        if (updater == null)
        {
            updater = new GameObject("~LeanTween").AddComponent<LeanTweenUpdater>();
        }
        tweens.Add(tween);
        return tween;
    }

    // Called once a frame by the updater. Tweens started by a callback run from the next frame.
    internal static void UpdateAll(float deltaTime)
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.Step(deltaTime)) tweens.Remove(tween);
        }
    }
}

// The hidden object that drives every tween, as LeanTween's own updater does.
internal class LeanTweenUpdater : MonoBehaviour
{
    void Update()
    {
        LeanTween.UpdateAll(Time.deltaTime);
    }
}
