/*
 * Maps keyboard input each frame onto a TankController: Space fires a rocket with a camera shake,
 * A and D turn the turret, and the arrow keys drive the tracks.
 */
using UnityEngine;
public class KeyBoardController : MonoBehaviour {

	public TankController Tank;
	
	void Update ()
    {
	    if (Input.GetKeyDown (KeyCode.Space))
        {
	     	GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().fireShakeCamera();
			Tank.fireRocket ();	
		}

	    if (Input.GetKey (KeyCode.A))
        {
		    Tank.turnTurretLeft ();
		}

	    if (Input.GetKey (KeyCode.D))
        {
		    Tank.turnTurretRight ();
		}
	
	    // Releasing an arrow zeroes both tracks first, then arrows still held set speeds again in
	    // the same frame; Left runs last, so it wins over Up or Down.
	    if (Input.GetKeyUp (KeyCode.UpArrow) || Input.GetKeyUp (KeyCode.DownArrow) || Input.GetKeyUp (KeyCode.RightArrow) || Input.GetKeyUp (KeyCode.LeftArrow))
        {
		    Tank.setIdle ();
	    }
	
	    if (Input.GetKey (KeyCode.UpArrow))
        {
            Tank.moveForward ();
	    }
	
	    if (Input.GetKey (KeyCode.DownArrow))
        {
            Tank.moveBackward ();
	    }

	    if (Input.GetKey (KeyCode.RightArrow))
        {
            Tank.moveRight ();
	    }
	
	    if (Input.GetKey (KeyCode.LeftArrow))
        {
            Tank.moveLeft ();
	    }
	}
}
