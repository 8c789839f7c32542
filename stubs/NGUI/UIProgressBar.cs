// Stand-in for NGUI: a progress bar holding its value, clamped to 0..1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
