/*
 * Spawns projectiles from this launcher's transform. Each shot instantiates a smoke effect
 * parented to the launcher and a ConstantForce rocket prefab whose RocketScript receives the
 * damage, and it ignores collisions with the ignoreCollision object. fire(GameObject) fires
 * straight according to _fireType when there is no target or the target is within fireThreshold;
 * otherwise it launches two homing rockets steered by Home. rocketSpeed is shared state: Start
 * sets it to 1000, and fireBullets overwrites it with 20 for every later shot.
 */
using UnityEngine;
using System.Collections;

public class RocketController : MonoBehaviour {
	
	public GameObject smoke;
	public ConstantForce rocketConstant;
	public GameObject ignoreCollision;
	
	public float rocketSpeed;
	public float damage;
	public float ammoCount;
	 
	private ConstantForce rocketInstance;
	private RocketScript rocket;

	public float fireThreshold;
	public bool OverrideDamage;
	public float fireTimeDelta;
	public int FireBrustCount;
	private Tank3DSoundManager soundManager;

	public FireType _fireType;
	
	void Start() 
	{
		soundManager = GameObject.Find("SoundManager").GetComponent<Tank3DSoundManager>();
		rocketSpeed = 1000;
		
	}
	
	public void fire(GameObject target = null)
	{
		// A null target takes the straight path, while a target at fireThreshold or beyond takes
		// the homing branch below.
		if(target == null || Vector3.Distance(target.transform.position, transform.position) < fireThreshold)
		{
			Animation horAnim = transform.root.GetComponent<Animation>();
			switch(_fireType)
			{
			case FireType.Rocket:
				GameObject smokeInstance = Instantiate(smoke, transform.position , transform.rotation) as GameObject;
				smokeInstance.transform.parent = gameObject.transform;
				rocketInstance = Instantiate(rocketConstant, transform.position , transform.rotation) as ConstantForce;
				rocketInstance.relativeForce = new Vector3(0, 0, rocketSpeed) ;
				rocket = rocketInstance.gameObject.GetComponent<RocketScript>();
				// Straight rockets carry double damage, whereas each of the two homing rockets
				// carries the plain value.
				rocket.damage = damage*2;
				if(ignoreCollision.collider && ignoreCollision.collider.enabled)
				{
					Physics.IgnoreCollision(rocketInstance.collider,ignoreCollision.collider);
				}
				break;
				
			case FireType.Bullets:
				StartCoroutine(FireBullets());
                break;
			case FireType.Rocket_Brust:
				// Rocket_Brust has no action, so a call with that type spawns nothing.
				break;
			}	
		}
		else
		{
			GameObject smokeInstance = Instantiate(smoke, transform.position , transform.rotation) as GameObject;
			smokeInstance.transform.parent = gameObject.transform;
			rocketInstance = Instantiate(rocketConstant, transform.position , transform.rotation) as ConstantForce;
			// The two rockets start 3 units to either side of the launcher and are parented to it,
			// keeping their world position. Each is pitched -75 degrees, with a mirrored 5 degree
			// yaw.
			rocketInstance.transform.localPosition = rocketInstance.transform.localPosition + rocketInstance.transform.right * -3;
			rocketInstance.transform.parent = transform;
			rocketInstance.transform.localRotation = Quaternion.Euler(new Vector3(-75, 5, 0));
			rocket = rocketInstance.gameObject.GetComponent<RocketScript>();
			rocket.damage = damage;
			StartCoroutine(Home(target.transform, rocketInstance.transform));
			if(ignoreCollision.collider && ignoreCollision.collider.enabled)
			{
				Physics.IgnoreCollision(rocketInstance.collider, ignoreCollision.collider);
			}
			
			ConstantForce rocketInstance2;
			rocketInstance2 = Instantiate(rocketConstant, transform.position , transform.rotation) as ConstantForce;
			rocketInstance2.transform.localPosition = rocketInstance2.transform.localPosition + rocketInstance2.transform.right * 3;
			rocketInstance2.transform.parent = transform;
			rocketInstance2.transform.localRotation = Quaternion.Euler(new Vector3(-75, -5, 0));
			rocket = rocketInstance2.gameObject.GetComponent<RocketScript>();
			rocket.damage = damage;
			StartCoroutine(Home(target.transform, rocketInstance2.transform));

			if(ignoreCollision.collider && ignoreCollision.collider.enabled)
			{
				Physics.IgnoreCollision(rocketInstance2.collider, ignoreCollision.collider);
			}

		}
	}

	IEnumerator FireBullets()
	{
		// A FireBrustCount of zero or less fires nothing.
		int count = 0;

		// Fires FireBrustCount bullets.
		while(count < FireBrustCount)
		{
			count++;
			GameObject smokeInstance = Instantiate(smoke, transform.position , transform.rotation) as GameObject;
			smokeInstance.transform.parent = gameObject.transform;
			rocketInstance = Instantiate(rocketConstant, transform.position , transform.rotation) as ConstantForce;
			rocketInstance.relativeForce = new Vector3(0, 0, rocketSpeed);
			rocket = rocketInstance.gameObject.GetComponent<RocketScript>();
			rocket.damage = damage * 2;
			if(ignoreCollision.collider && ignoreCollision.collider.enabled)
			{
				Physics.IgnoreCollision(rocketInstance.collider, ignoreCollision.collider);
			}
			// The wait follows each shot, so 3 shots with fireTimeDelta 0.2 leave at 0, 0.2 and
			// 0.4 seconds.
			yield return new WaitForSeconds(fireTimeDelta);
		}
	}

	IEnumerator Home(Transform target, Transform rocket)
	{

		float initial = rocket.localEulerAngles.y;
		float angularSpeed = 0.0f;

		// Destroyed Unity objects compare as false, so the loop ends once either the target or the
		// rocket is gone.
		while(target && rocket)
		{
			
			// DeltaAngle is signed between -180 and 180, so steering stops only after the local
			// yaw has turned 150 degrees or more in the positive direction; after that the rocket
			// flies straight.
			if(Mathf.DeltaAngle(initial, rocket.localEulerAngles.y) < 150)
			{
				Quaternion targetRotation = Quaternion.LookRotation((target.position - rocket.position).normalized);
				// A Slerp factor of deltaTime times 15 closes about a quarter of the remaining
				// turn per frame at 60 fps.
				rocket.rotation = Quaternion.Slerp(rocket.rotation, targetRotation, Time.deltaTime * 15f);            
			}

			// Forward speed is rocketSpeed/10 per second: 100 with the value set in Start, or 2
			// after fireBullets has run.
			rocket.transform.Translate(Vector3.forward * rocketSpeed/10 * Time.deltaTime,Space.Self);
			
			yield return new WaitForEndOfFrame();
		}
	}

	public void fire(Transform player)
	{
		GameObject smokeInstance = Instantiate(smoke, transform.position , transform.rotation) as GameObject;
		smokeInstance.transform.parent = gameObject.transform;
		
		rocketInstance = Instantiate(rocketConstant, transform.position , transform.rotation) as ConstantForce;
		
		Vector3 relative = new Vector3(0, 0, rocketSpeed);
		// The local forward thrust is turned into world space because force, unlike relativeForce,
		// is applied along world axes.
		relative = transform.TransformDirection (relative);
		rocketInstance.force = relative;
		
		rocket = rocketInstance.gameObject.GetComponent<RocketScript>();
		rocket.damage = damage;
		Physics.IgnoreCollision(rocketInstance.collider, ignoreCollision.collider);
	}
	
	public void fireBullets()
	{
		rocketSpeed = 20;
		rocketInstance = Instantiate(rocketConstant, transform.position , transform.rotation) as ConstantForce;
		rocketInstance.relativeForce = new Vector3 (0, 0, rocketSpeed) ;
		// Converts yaw to radians using 3.14 for pi and sets a horizontal velocity of 20 along the
		// heading, so a yaw of 90 gives about (20, 0, 0).
		float x =  Mathf.Sin(transform.rotation.eulerAngles.y * 3.14f/180);
		float z = Mathf.Cos(transform.rotation.eulerAngles.y * 3.14f/180);
		rocketInstance.rigidbody.velocity = new Vector3(x*rocketSpeed,0,z*rocketSpeed); 
		
		rocket = rocketInstance.gameObject.GetComponent<RocketScript>();
		rocket.damage = damage;
		
		Physics.IgnoreCollision(rocketInstance.collider, ignoreCollision.collider);
	}

	public enum FireType
	{
		Rocket,
		Bullets,
		Rocket_Brust
	}
}
