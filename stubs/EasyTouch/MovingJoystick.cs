// Stand-in for EasyTouch: what a joystick event tells its listeners (which stick, where it is).
using UnityEngine;

public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;
}
