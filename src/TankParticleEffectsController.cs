/*
 * Keeps a particle effect stopped at start and plays it on each non-fatal hit that
 * HealthController reports through its SendMessage hook.
 */
using UnityEngine;

public class TankParticleEffectsController : MonoBehaviour {

	public ParticleSystem _ParticleSystem;

	void Start () {
		_ParticleSystem.Stop();
	}
	
 
	void HealthControllerDeathHook()
  {
  
  }
	void HealthControllerHitHook()
  {  
	_ParticleSystem.Play();
  }


	void Update () {
	
	}
}
