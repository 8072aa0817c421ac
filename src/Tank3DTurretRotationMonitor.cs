using UnityEngine;
using System;

/// <summary>
/// Tank3D turret rotation monitor.
/// Hit left several times. If the turret rotates beyond a threshold angle then left is learned. Enable right next.
/// Hit right several times. If the turret rotates beyond a threshold angle then right is learned.
/// </summary>
public class Tank3DTurretRotationMonitor : MonoBehaviour
{
    #region SUBSCRIBER API
    public static System.Action OnLeftDone;
    public static System.Action OnRightDone;
    #endregion
    #region VARIABLE DECLARATIONS

    float Left = 0f;
    float Right = 0f;
    float LearnThreshold = 20f;
    bool IsLeftDone = false;
    bool IsRightDone = false;
    #endregion

    #region SUBSCRIBER API
    void OnEnable()
    {
        SingleJoyStickController.OnTurnTurretLeft += OnTurnTurretLeft;
        SingleJoyStickController.OnTurnTurretRight += OnTurnTurretRight;
    }

    void OnDisable()
    {
        SingleJoyStickController.OnTurnTurretLeft -= OnTurnTurretLeft;
        SingleJoyStickController.OnTurnTurretRight -= OnTurnTurretRight;
    }
    #endregion

    #region MONOBEHAVIOUR API
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    #region UTILITY METHODS
    void OnTurnTurretLeft(float angle)
    {
        if (IsLeftDone)
            return;
        // Turns accumulate, and left turns must sum below -20. For example, -8, -8 and -6 give
        // -22, and left is learned.
        Left += angle;
        if (Left < (-1f) * LearnThreshold)
        {
            IsLeftDone = true;
            // Right counting starts from zero once left is learned.
            Right = 0f;
            if (OnLeftDone != null) OnLeftDone();
        }
    }

    void OnTurnTurretRight(float angle)
    {
        // Right turns count only after left is learned. Once both are learned, input is ignored.
        if (!IsLeftDone || IsRightDone)
            return;
        Right += angle;
        if (Right > LearnThreshold)
        {
            IsRightDone = true;
            if (OnRightDone != null) OnRightDone();
        }
    }
    #endregion
}
