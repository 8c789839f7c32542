// Stand-in for LeanTween: the easing curves the scripts use.
public enum LeanTweenType
{
    linear,
    easeOutQuad,
    easeShake
}
