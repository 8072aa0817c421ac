// Stand-in for Ultimate Mobile Joystick's demo joystick: fields the host writes.
using UnityEngine;

public class UMJDemo_Joystick : MonoBehaviour
{
    public Vector2 JSK_Direction;      // knob offset from its rest position, in screen pixels
    public float JSK_TouchForce;       // 0..100 (% of the border radius)
}
