/*
 * Turns the camera pivot and turret together by horizontal mouse or touch drags, and reports each
 * turn to the joystick controller's turret events.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    public Transform turret;
    public float speed = 0.2f;

    bool held;
    float lastX;

    // A horizontal drag turns this pivot and the turret, unless the tutorial halts that side.
    void Update ()
    {
        bool down = Input.GetMouseButton(0);
        float x = Input.mousePosition.x;
        // A delta counts only when the button was down last frame and this frame. This means the
        // first frame of a press gives 0 and the view does not jump. Example: speed 0.2 and a
        // 50-pixel drag left gives -10 degrees.
        float angle = held && down ? (x - lastX) * speed : 0f;
        held = down;
        lastX = x;
        if (angle < 0 && !Tank3DGamePlayTutorial.HaltRotation && !Tank3DGamePlayTutorial.HaltLeftRotation)
        {
            Turn(angle);
            if (SingleJoyStickController.OnTurnTurretLeft != null)
                SingleJoyStickController.OnTurnTurretLeft(angle);
        }
        else if (angle > 0 && !Tank3DGamePlayTutorial.HaltRotation && !Tank3DGamePlayTutorial.HaltRightRotation)
        {
            Turn(angle);
            if (SingleJoyStickController.OnTurnTurretRight != null)
                SingleJoyStickController.OnTurnTurretRight(angle);
        }
    }

    /// <summary>
    /// Both turn about their local y axis by the same angle, so the camera stays lined up with the
    /// turret.
    /// </summary>
    void Turn(float angle)
    {
        transform.Rotate(0f, angle, 0f);
        turret.Rotate(0f, angle, 0f);
    }
}
