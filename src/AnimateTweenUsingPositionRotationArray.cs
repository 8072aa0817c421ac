/*
 * Tweens this object's local position and rotation to the entry at index i of two parallel arrays
 * using iTween, stopping any tweens already running first. Meanwhile, the main camera copies
 * temp's local pose every frame until ReleaseCamera runs. The object can be deactivated when the
 * move ends, and a caller can get a callback.
 */
using System;
using UnityEngine;
using System.Collections;

public class AnimateTweenUsingPositionRotationArray : MonoBehaviour {
	
	public Vector3 [ ] positionTarget ;
	public Vector3 [ ] rotationTarget ;
	public float time = 0.7f;
	public iTween.EaseType easetype = iTween.EaseType.linear;
	public Vector3 startPosition = new Vector3 (6.731916f, -0.2398071f, 9.357f);
	
	public GameObject temp;
	
	/// <summary>
	/// Stays false until ReleaseCamera runs, and Update keeps the camera locked to temp while it is
	/// false.
	/// </summary>
	private bool cameraReleased;
	
	void Start () {
		Camera.main.transform.localPosition = temp.transform.localPosition;
		// Invoke finds ReleaseCamera by name; after two seconds it releases the camera from temp.
		Invoke("ReleaseCamera" , 2f);
	}
	
	void ReleaseCamera () {
		cameraReleased = true;
	}
	
	void Update () {
		if(!cameraReleased){
			Camera.main.transform.localPosition = temp.transform.localPosition;
			Camera.main.transform.localRotation = temp.transform.localRotation;
		}
	}
	
	public void MoveToPostion( int i ){
		MoveToPostion( i , false , 0 );
	}
	
	public void MoveToPostion (int i, bool shouldDisableAfterFinish, float delay) {
		if ( i < positionTarget.Length ) {
			// Only a delay of exactly 0 starts the tweens at once; any other delay runs them
			// through the coroutine with an empty callback.
			if ( delay == 0 )
				startWithoutDelay ( i, shouldDisableAfterFinish );
			else
				StartCoroutine ( startAfterDelay(i, shouldDisableAfterFinish, delay, () => {}));
		}
	}
	
	public void MoveToPostion (int i, bool shouldDisableAfterFinish, float delay , Action onComplete) {
		if ( i < positionTarget.Length ) {
			// This overload always uses the coroutine, so even with a delay of 0 the tweens start
			// after a WaitForSeconds yield.
			StartCoroutine ( startAfterDelay(i, shouldDisableAfterFinish, delay, onComplete));
		}
	}
	
	private IEnumerator startAfterDelay (int i, bool shouldDisable, float delay, Action onComplete) {
		yield return new WaitForSeconds (delay);
		
		iTween.Stop (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", positionTarget [i], "time", time , "islocal" , true , "easetype" , easetype));
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", rotationTarget [i], "time", time, "islocal" , true , "easetype" , easetype));
		
		// With time 0.7 and delay 1, onComplete runs about 1.7 seconds after the call.
		yield return new WaitForSeconds(time);
		
		onComplete();
		
		if(shouldDisable){
			gameObject.SetActive( false );
		}
		
	}
	
	
	private void startWithoutDelay( int i , bool shouldDisable ){
		iTween.Stop ( gameObject );			
		if( shouldDisable ){
			// iTween calls disable by name when the move finishes. Only the move carries it,
			// because both tweens last the same time.
			iTween.MoveTo ( gameObject, iTween.Hash ("position", positionTarget [i], "time", time , "islocal" , true , "easetype" , easetype , "oncomplete" , "disable"));
			iTween.RotateTo ( gameObject, iTween.Hash ("rotation", rotationTarget [i], "time", time , "islocal" , true , "easetype" , easetype )); 
		}else{
			iTween.MoveTo ( gameObject, iTween.Hash ("position", positionTarget [i], "time", time , "islocal" , true , "easetype" , easetype ));
			iTween.RotateTo ( gameObject, iTween.Hash ("rotation", rotationTarget [i], "time", time , "islocal" , true , "easetype" , easetype )); 
		}
	}
	
	private void disable () {
		gameObject.SetActive( false );
	}
}
