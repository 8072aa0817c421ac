/*
 * On each enable, sets the trail's lifetime to zero for one frame to clear old trail points, then
 * restores the time read in Awake.
 */
using UnityEngine;
using System.Collections;

public class TrailRendererHelper : MonoBehaviour 
{
	protected TrailRenderer mTrail;
	
	protected float mTime;
	
	void Awake()
	{
		mTrail = gameObject.GetComponent<TrailRenderer>();
		
		if( null == mTrail )
		{
			return;
		}
		
		mTime = mTrail.time;
	}
	
	void OnEnable()
	{
		if( null == mTrail )
		{
			return;
		}
		
		StartCoroutine( ResetTrails() );
	}
	
	IEnumerator ResetTrails()
	{
		mTrail.time = 0.0f;
		
		yield return new WaitForEndOfFrame();
		
		mTrail.time = mTime;
	}
}
