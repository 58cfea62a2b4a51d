// Stand-in for EasyTouch's virtual joystick, a Unity plug-in that no registry serves: only the
// members that src/ and the start call.
using System;
using UnityEngine;

public class MovingJoystick
{
    public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
    public static event Action<MovingJoystick> On_JoystickMove;
    // Where the player holds the joystick; zero when let go.
    public static Vector2 held;

    // Runs each frame while the joystick's object is active.
    void Update()
    {
        if ((held.x != 0 || held.y != 0) && On_JoystickMove != null)
            On_JoystickMove(new MovingJoystick { joystickAxis = held });
    }
}
