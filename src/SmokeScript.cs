using UnityEngine;

public class SmokeScript : MonoBehaviour {
	
	public float timeOut = 0.5f;
	void Start () {
		// Stops emitting after timeOut seconds; the object itself is not destroyed here.
		Invoke("KillObject", timeOut);
	}
	
	public void KillObject ()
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
			// Autodestruct removes the particles once the last one dies.
			anim.autodestruct = true;
		}
		
	}
}
