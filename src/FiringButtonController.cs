using System;
using UnityEngine;

public class FiringButtonController : MonoBehaviour
{
    public static event Action OnFiringStart;
    public static event Action OnFiringStop;

    // NGUI sends OnPress to the pressed widget.
    void OnPress(bool isPressed)
    {
        Action e = isPressed ? OnFiringStart : OnFiringStop;
        if (e != null)
            e();
    }
}
