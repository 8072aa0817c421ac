/*
 * Handles a fired projectile. On hitting anything not tagged Rocket, it spawns an explosion unless
 * it is a bullet, destroys itself, and passes its damage to the HealthController of the player, an
 * enemy tank (directly or through its root) or a SAM. Hits on enemies also send the struck tank's
 * nav agent toward the player. Separately, Update steers rockets that were given a Transformer
 * target through setTarget.
 */
using UnityEngine;
using System;

public class RocketScript : MonoBehaviour {
	
	public GameObject explosionParticle;
	public float damage = 3, timeOut = 5;
	public float thrust = 1;
	public float acceleration;
	public float lerpFactor;
	public GameObject target;
	public GameObject target2;
	public bool IsBullet;
	public bool isGuided;
	
	void Start () {
		// Replaces the inspector value with 0.7, the per-frame thrust gain used in Update.
		acceleration = 0.7f;
	}
	
	public void setTarget(GameObject tar)
	{
		target = tar;
		target2 = tar;
	}
	
	void OnCollisionEnter (Collision target)
	{
		if(target.gameObject.CompareTag("Rocket"))
		{
			return;
		}
		if (transform.gameObject != null)
		{
			ContactPoint contact = target.contacts[0];
			Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
			if(!IsBullet)
			Instantiate(explosionParticle, contact.point, rot);
			// Destroy is deferred to the end of the frame, so the damage code below still runs
			// after KillObject.
			KillObject();
			if(target.gameObject.CompareTag("PlayerTank"))
			{
				if(!IsBullet)
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().hitShakeCamera();
				target.gameObject.GetComponent<HealthController>().getHitWithDamage(damage);
				// Each axis gets +0.7 or -0.7 by the parity of an integer from 0 to 9, an even
				// chance, so one outcome is an impulse of (3,500,000, 0, -3,500,000).
				target.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(0, 10) % 2 == 0 ? 0.7f : -0.7f, 0, UnityEngine.Random.Range(0, 10) % 2 == 0 ? 0.7f : -0.7f) * 5000000, ForceMode.Impulse);              
			}
			else if(target.gameObject.CompareTag("EnemyTank"))
			{
				target.gameObject.GetComponent<HealthController>().getHitWithDamage(damage);
				GameObject player = GameObject.FindGameObjectWithTag("PlayerTank");
				if(player != null)
				{
					Vector3 position = player.transform.position;
					// When no NavMeshAgent exists at or above the hit object, the lookup returns
					// null and the resulting exception is caught, so the damage already dealt
					// still stands.
					try{
						if(target.gameObject.GetComponentInParent<NavMeshAgent>().enabled)
							target.gameObject.GetComponentInParent<NavMeshAgent>().SetDestination(position);
					}
					catch(Exception){}
				}
			}
			else if(target.transform.root.gameObject.CompareTag("EnemyTank"))
			{
				// Handles hits on a child collider of an enemy tank, so the damage goes to the
				// HealthController on the root.
				target.transform.root.gameObject.GetComponent<HealthController>().getHitWithDamage(damage);
				GameObject player = GameObject.FindGameObjectWithTag("PlayerTank");
				if(player != null)
				{
					Vector3 position = player.transform.position;
					try{
						if(target.gameObject.GetComponentInParent<NavMeshAgent>().enabled)
							target.gameObject.GetComponentInParent<NavMeshAgent>().SetDestination(position);
					}
					catch(Exception){}
				}
			}
			else if(target.gameObject.CompareTag("SAM"))
			{
				target.gameObject.GetComponent<HealthController>().getHitWithDamage(damage);
			}
		}
	}
	
	void KillObject ()
	{
		//stop emitting particles in any children
		ParticleEmitter emitter = gameObject.GetComponentInChildren<ParticleEmitter>();
		if (emitter != null) 
		{
			emitter.emit = false;
		}
		
		//particles are ok now
		//detach them if desired
		ParticleAnimator anim = gameObject.GetComponentInChildren<ParticleAnimator>();
		if (anim != null) 
		{
			anim.autodestruct = true;
		}
		// Particle children are detached first so they are not destroyed with the rocket and can
		// finish through autodestruct.
		transform.DetachChildren();
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		// A factor of 0.9 turns the rocket 90 percent of the remaining way toward the target each
		// frame.
		lerpFactor = 0.9F;
		// Only a rocket set on a "Transformer" is steered here; the code needs a child named "HIPS",
		// and "FlyingBot" when HIPS is inactive. target2 keeps the Transformer while target follows a child.
		if(target!= null && target2.name == "Transformer"){
			if( target2.transform.Find("HIPS").gameObject.activeSelf ){
				target = target2;
				Debug.LogError("Hips active");
				transform.Translate(Vector3.forward * thrust * Time.deltaTime);
				Vector3 rotation = Quaternion.LookRotation(target.transform.position - transform.position).eulerAngles;
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(rotation), lerpFactor);
				// Only this branch accelerates: starting at thrust 1, ten frames later the rocket
				// moves at 8 units per second.
				thrust += acceleration;
			}
			else if(target2.transform.Find("FlyingBot").gameObject.activeSelf ){
				target = target2.transform.Find("FlyingBot").gameObject;
				Debug.LogError(target.name);
				transform.Translate(Vector3.forward * thrust * Time.deltaTime);
				Vector3 rotation = Quaternion.LookRotation(target.transform.position - transform.position).eulerAngles;
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(rotation), lerpFactor);
			}

		}
	}

	GameObject locateTarget (){
		GameObject FlyingBot = GameObject.Find("FlyingBot");
		GameObject Hips = GameObject.Find("HIPS");
		if(FlyingBot != null){
			return FlyingBot;
		}
		return Hips;
	}
}
