/*
 * Stores the latest drag vector from a CNJoystick's events and broadcasts it every frame through
 * the static OnInput action, so listeners get continuous input while a finger holds the stick.
 */
using UnityEngine;

public class SingleJoyStickController : MonoBehaviour {

	public CNJoystick joystick;
    public static System.Action<float> OnTurnTurretLeft, OnTurnTurretRight;
    /// <summary>
    /// Defaults to an empty handler so that Update can invoke it with no subscribers.
    /// </summary>
    public static System.Action<Vector3> OnInput = (Vector3 a) => { };
    private Vector3 DragVector;
    private Tank3DSoundManager soundManager;


    /// <summary>
    /// Lifting the finger resets the vector, so OnInput then reports zero.
    /// </summary>
    private void OnFingerLifted()
    {
        DragVector = Vector3.zero;
    }

    void OnEnable()
    {
        joystick.JoystickMovedEvent += OnMove;
        joystick.FingerLiftedEvent +=OnFingerLifted;
    }
    
    void OnDisable()
    {
        joystick.JoystickMovedEvent -= OnMove;
        joystick.FingerLiftedEvent -= OnFingerLifted;

    }


    void OnMove(Vector3 dragVector)
    {       
        DragVector = dragVector;
    }

    void Start() 
    {
        soundManager = Object.FindObjectOfType<Tank3DSoundManager>();
    }

    float lastVal;

    void Update()
    {
        OnInput(DragVector);
        
    } 
}
