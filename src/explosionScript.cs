/*
 * Destroys its game object timeOut seconds after Awake; detachChildren stays false, so its
 * children are destroyed with it.
 */
using UnityEngine;

public class explosionScript 
    : MonoBehaviour {
	
	bool detachChildren = false;
	public float timeOut = 1.0f;
	
	void Awake () {
 
		CancelInvoke ("DestroyNow");
		Invoke("DestroyNow", timeOut);
		
	}
	
	void DestroyNow () {
 
		if (detachChildren) 
		{
			transform.DetachChildren();
		}
 
		// Destroy the game object
		GameObject.DestroyObject(gameObject);
	}
	
}
