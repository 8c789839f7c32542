// Stand-in for EasyTouch: an on-screen stick read from the host's Horizontal/Vertical axes that turns and moves its axis transforms and raises move events.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public delegate void JoystickMoveHandler(MovingJoystick move);
    public delegate void JoystickMoveEndHandler(MovingJoystick move);

    public static event JoystickMoveHandler On_JoystickMove;
    public static event JoystickMoveEndHandler On_JoystickMoveEnd;

    public Transform XAxisTransform;
    public Transform YAxisTransform;
    public Vector2 speed;
    public bool enable = true;
    public bool isActivated = true;

    bool moving;

    void Update()
    {
        // Reads the Horizontal and Vertical input axes, which keys or a gamepad drive, where
        // EasyTouch reads a touch or drag on the stick's screen area.
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");

        if (enable && isActivated && (h != 0f || v != 0f))
        {
            moving = true;
            if (XAxisTransform != null)
            {
                XAxisTransform.rotation = Quaternion.AngleAxis(h * speed.x * Time.deltaTime, Vector3.up) * XAxisTransform.rotation;
            }
            if (YAxisTransform != null)
            {
                YAxisTransform.position = YAxisTransform.position + YAxisTransform.forward * (v * speed.y * Time.deltaTime);
            }
            if (On_JoystickMove != null) On_JoystickMove(Moving(h, v));
        }
        else if (moving)
        {
            moving = false;
            if (On_JoystickMoveEnd != null) On_JoystickMoveEnd(Moving(0f, 0f));
        }
    }

    MovingJoystick Moving(float h, float v)
    {
        MovingJoystick move = new MovingJoystick();
        move.joystickName = gameObject.name;
        move.joystickAxis = new Vector2(h, v);
        return move;
    }
}
