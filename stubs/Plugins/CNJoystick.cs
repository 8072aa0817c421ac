// Stand-in for CN Controls' CNJoystick: the host drags and lifts the knob, the joystick raises its events.
using UnityEngine;

public delegate void JoystickMoveEventHandler(Vector3 relativeVector);
public delegate void FingerLiftedEventHandler();

public class CNJoystick : MonoBehaviour
{
    public event JoystickMoveEventHandler JoystickMovedEvent;
    public event FingerLiftedEventHandler FingerLiftedEvent;

    // Host: the finger drags the knob (offset in joystick radii, clamped to length 1).
    public void Drag(Vector3 relative)
    {
        var v = new Vector3(relative.x, relative.y, 0f);
        if (v.sqrMagnitude > 1f) v = v.normalized;
        JoystickMovedEvent?.Invoke(v);
    }

    // Host: the finger lifts.
    public void Lift() => FingerLiftedEvent?.Invoke();
}
