// Stand-in for NGUI: the base of labels and sprites, with the alpha that TweenAlpha fades.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
}
