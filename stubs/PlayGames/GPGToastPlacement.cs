// Stand-in for Prime31 Play Game Services: where achievement toasts appear.
public enum GPGToastPlacement
{
    BOTTOM_CENTER
}
