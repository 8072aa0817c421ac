/*
 * Starts one looping LeanTween animation: it slides depthMask to targetPosition, or, when
 * ScalingObject is assigned, it stretches that object's x scale back and forth.
 */
using UnityEngine;
using System.Collections;

public class AnimateMask : MonoBehaviour {
	
	
	public GameObject depthMask;
	public float shineAnimTime = 2f;
	public Vector3 targetPosition;
	public GameObject ScalingObject;
	float delayTime;
	public float scaleX = 9;
	public float scaleTime = 3;
	public bool IsPingPong;
	
	// Use this for initialization
	void Start () {
		if(ScalingObject == null)	
		{
			// The integer overload of Random.Range is used, so the duration is a whole number of
			// seconds from 5 to 9.
			shineAnimTime = Random.Range(5,10);
			delayTime = Random.Range(0,0);
			if(IsPingPong){
				LeanTween.moveLocal(depthMask,targetPosition,shineAnimTime).setLoopPingPong().setEase(LeanTweenType.easeInOutExpo).setDelay(delayTime);
			}else{
				// setLoopClamp restarts each cycle from the start position instead of reversing.
				LeanTween.moveLocal(depthMask,targetPosition,shineAnimTime).setLoopClamp().setEase(LeanTweenType.easeInOutExpo).setDelay(delayTime);
			}
			
		}
		else
		{
			LeanTween.scaleX(ScalingObject ,scaleX,scaleTime).setLoopPingPong().setEase(LeanTweenType.easeInOutExpo).setDelay(1);
		
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		StartCoroutine( randomizeValues());
	}
	
	IEnumerator randomizeValues()
	{
		yield return new WaitForSeconds(3);
		shineAnimTime = Random.Range(5,10);
		delayTime = Random.Range(4,8);
	}
}
