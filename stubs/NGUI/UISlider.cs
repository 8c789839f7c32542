// Stand-in for NGUI: a slider, a progress bar the player can drag (value only here).
public class UISlider : UIProgressBar
{
}
