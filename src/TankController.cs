/*
 * Drives a six-wheeled tracked tank through WheelColliders. Movement methods such as moveForward,
 * moveLeft and followTurret only store torques in speedLeft and speedRight. FixedUpdate applies
 * those torques to each side's three wheels, halves them when a middle wheel spins too fast, and
 * scrolls the track textures and spins the tire models from the middle wheels' rpm. Update rescues
 * a player tank that has had no grounded wheel for five seconds. Firing methods pass through to
 * the RocketController or GunController, and Start copies the HealthController damage into the
 * rocket unless the rocket overrides it.
 */
using UnityEngine;
using System.Collections;

public class TankController : MonoBehaviour {

	const float steerTorque = 1.2f;
	/// <summary>
	/// The High bias makes the forward-driven side slightly stronger than the reversed side when
	/// turning.
	/// </summary>
	const float steerBiasHigh = 1.05f;
	const float steerBiasLow = 1.0f;

	const float tireDispTorque = 10.0f;
	const float turretTorque = 0.2f;
    const float speedMax = 70f;
    private const float NO_WHEEL_LIMIT = 5f;

	public WheelCollider leftFront,leftMiddle, leftBack, rightFront,rightMiddle, rightBack;
	public GameObject rightChain, leftChain;

	float 	currentOffsetYRight, currentOffsetYLeft, 
			speedLeft, speedRight;

	bool backward;

	float backwardTorque = 40f;
	public float forwardTorque = 50f;
	public GameObject[] rightTires; 
	public GameObject[] leftTires; 
	public GameObject TankTurret;
	public RocketController rocketController;
    public GunController gunController;
    public float chainBias = 0.1f;

    Vector3 locPosOld;
    private float oldSpeed;
    private float no_Wheel_Time;
    Transform Body;

	void Start () {
		locPosOld = transform.localPosition;
		// Reverse torque is two thirds of forward torque: 50 gives 33.3.
		backwardTorque = forwardTorque * 2/3;
		speedLeft = 0;
		speedRight = 0;
		backward = false;

		currentOffsetYRight = 0;
		currentOffsetYLeft = 0;

		// A HealthController on this object is required unless OverrideDamage is set.
		if (!rocketController.OverrideDamage) {
			rocketController.damage = this.gameObject.GetComponent<HealthController> ().damage;

		}
		Body = transform.FindChild ("Body");
	}

	public void setIdle () {
		speedLeft = 0;
		speedRight = 0;
	}



	float timer = 1.0f;

	Vector2 rot = Vector2.one;


	/// <summary>
	/// Steers the hull toward the turret's heading. Both yaws are normalised to 0–360, the hull
	/// angle is taken relative to the turret and wrapped into -180..180, and within 5 degrees the
	/// tank drives straight; otherwise it spins in place. Example: turret 350 and hull 10 give
	/// −340, which wraps to 20, so at torque 50 the left track gets −60 and the right gets 69.3.
	/// </summary>
	public void followTurret () {		
		
		float turret = (TankTurret.transform.rotation.eulerAngles.y + 360) % 360;
		float body = (transform.rotation.eulerAngles.y + 360) % 360;
		body -= turret;
		turret -= turret;
		if (body < -180) { body += 360; }
		if (body > 180) { body -= 360; }
		if (turret + 5 > Mathf.Abs (body)) {
			moveForward ();
		} else if (body > turret) {
		      speedLeft = -forwardTorque * steerTorque * steerBiasLow;
			  speedRight = forwardTorque * steerTorque * steerBiasHigh * 1.1f;
		}
		else if (body < turret) {
			speedLeft = forwardTorque * steerTorque * steerBiasHigh ;
			speedRight = -forwardTorque * steerTorque * steerBiasLow;
		}
	}

	public void moveForward () {
		speedLeft = forwardTorque;
		speedRight = forwardTorque;
	}

	public void moveBackward () {
		speedLeft = -backwardTorque;
		speedRight = -backwardTorque;
	}

	public void moveLeft () {
		// backward is set in FixedUpdate from wheel rpm, so steering is mirrored while the tank is
		// reversing.
		if(!backward){
		    speedLeft = -forwardTorque * steerTorque * steerBiasLow;
		    speedRight = forwardTorque * steerTorque * steerBiasHigh * 1.1f;
		} else {
		    speedLeft = forwardTorque * steerTorque * steerBiasLow;
		    speedRight = -forwardTorque * steerTorque * steerBiasHigh * 1.1f;
		}
	}

	public void moveRight () {
		if(!backward){
		    speedLeft = forwardTorque * steerTorque * steerBiasHigh;
		    speedRight = -forwardTorque * steerTorque * steerBiasLow;
		} else {
		    speedLeft = -forwardTorque * steerTorque * steerBiasHigh;
		    speedRight = forwardTorque * steerTorque * steerBiasLow;
		}
	}

	public void turnTurretLeft () {
		TankTurret.transform.Rotate (new Vector3 (0, -turretTorque, 0));
	}

	public void turnTurretRight () {
		TankTurret.transform.Rotate (new Vector3 (0, turretTorque, 0));
	}


	public void fireRocket () {
		if (this.gameObject.CompareTag ("PlayerTank")) {
			Object.FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.TankFire);
		}

        RaycastHit hit;
        Vector3 fwd = new Vector3(0, 0, 100);
        fwd = rocketController.transform.TransformDirection(fwd);
        Debug.DrawLine(rocketController.transform.position, fwd * 1000);
        
        // With one enemy left, a ray from the rocket along its local (0,0,100), turned into world
        // space, checks whether this shot would finish a hit enemy or SAM and logs it.
        if (Object.FindObjectOfType<Tank3DLevelController>().RemainingEnemies() == 1 && Physics.Raycast(rocketController.transform.position ,fwd, out hit)) {
            if (hit.collider.CompareTag("EnemyTank") || hit.collider.CompareTag("SAM")) {

                if (hit.collider.GetComponentInChildren<HealthController>().health - rocketController.damage <= 0) {
                    print (hit.collider.name);
                    Debug.Log("{{{{{{{{{{{{{{{{{{{{{KILLSHOT}}}}}}}}}}}}}}}}}}}}}");
                }
            }
        }

        rocketController.fire ((GameObject)null);
	}
    
    public void fireGunBullets()
    {
        if (this.gameObject.CompareTag("PlayerTank"))
        {
            Object.FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.GunFire);
        }

        Vector3 fwd = new Vector3(0, 0, 100);
        fwd = gunController.transform.TransformDirection(fwd);
        Debug.DrawLine(gunController.transform.position, fwd * 1000);
        gunController.fire();


    }
    IEnumerator KillShot()
    {
        return null;
    }

	public void FireRocket(RocketController controller, Transform player) {
		
		controller.fire (player);
	}


	public void FireCannon() {
		rocketController.fireBullets ();
	}
	
	void Update () {
	    if(CompareTag("PlayerTank"))
        { 

	        // Any one grounded wheel resets the airborne timer.
	        if(leftFront.isGrounded || leftMiddle.isGrounded || leftBack.isGrounded
		    || rightFront.isGrounded || rightMiddle.isGrounded || rightBack.isGrounded) { 
		        no_Wheel_Time = 0.0f;
	        } 
	        else {

                no_Wheel_Time += Time.deltaTime;
                    
		        // After five seconds airborne the tank is lifted one unit and its pitch and roll
		        // are zeroed, keeping only its heading.
		        if(no_Wheel_Time >= NO_WHEEL_LIMIT) { 
                    transform.Translate(0, 1, 0, Space.World);
                    transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
                    no_Wheel_Time = 0.0f;
		        }
	        }
        }
	}

	void FixedUpdate () {	
        
        // The speeds persist between steps, so while a middle wheel stays above 70 rpm they halve
        // on every physics step until input sets them again.
        if ((Mathf.Abs(rightMiddle.rpm) > speedMax) || (Mathf.Abs(leftMiddle.rpm) > speedMax))
        {
            speedLeft /= 2;
            speedRight /= 2;
        }

		leftFront.motorTorque = speedLeft;
		leftMiddle.motorTorque = speedLeft;
		leftBack.motorTorque = speedLeft;
		rightFront.motorTorque = speedRight;
		rightMiddle.motorTorque = speedRight;
		rightBack.motorTorque = speedRight;

		// The track texture scrolls by the middle wheel's rpm times the step time times chainBias,
		// and the offset accumulates across steps.
		currentOffsetYLeft +=  (-leftMiddle.rpm * Time.deltaTime) * chainBias;
		if(leftChain!=null)
			leftChain.renderer.material.mainTextureOffset = new Vector2(currentOffsetYLeft, 0.0f);
		
		currentOffsetYRight +=  (-rightMiddle.rpm * Time.deltaTime) * chainBias;
		if(rightChain!=null)
			rightChain.renderer.material.mainTextureOffset = new Vector2(currentOffsetYRight, 0.0f);
		
		foreach(GameObject tire in rightTires) {
			tire.transform.Rotate(rightMiddle.rpm * tireDispTorque * Time.deltaTime, 0, 0);
		}
		
		foreach(GameObject tire in leftTires) {
			tire.transform.Rotate(leftMiddle.rpm * tireDispTorque * Time.deltaTime, 0, 0);
		}

		// Reverse is detected only when both middle wheels turn below −2 rpm; moveLeft and
		// moveRight read this flag.
		backward = false;

		if(rightMiddle.rpm < -2 && leftMiddle.rpm < -2) {
			backward = true;
		}
		// Extra downward push along the tank's own up axis on each physics step.
		rigidbody.AddForce(transform.up * -100 * Time.deltaTime);
	}
}
