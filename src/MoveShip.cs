/*
 * Wanders the object between random points on a flat disc of Radius around where it started,
 * tweening each leg over moveTimeEach seconds and starting the next leg from the tween's
 * completion callback. Health on the child HealthController is checked only when a leg finishes,
 * so a ship at zero health can keep moving for up to moveTimeEach seconds before it is destroyed.
 */
using UnityEngine;

public class MoveShip : MonoBehaviour {

	public float Radius = 10;
	public float moveTimeEach = 4;
	private Vector3 initialPos;
	private float RangeX;
	private float RangeY;
	private Vector3 RandomVector;
	private Vector3 targetPosition;
	private Quaternion targetRotation;
	private HealthController hc;
	// Use this for initialization
	void Start () {
		hc = GetComponentInChildren<HealthController>();
        initialPos = transform.position;
        RandomVector = Random.insideUnitSphere * Radius;
        // Only the x and z of the random offset are used, so the ship keeps its starting height.
        targetPosition = new Vector3(transform.position.x+RandomVector.x, transform.position.y, transform.position.z +RandomVector.z);
        MoveShipLoop();
    }
	
	// Update is called once per frame
	void Update () {

	}
	 void MoveShipLoop() {
			targetRotation = Quaternion.LookRotation(RandomVector - transform.position, transform.up);


			LeanTween.move(this.gameObject, targetPosition, (moveTimeEach)).setEase(LeanTweenType.easeInOutSine)
					   .setOnComplete((object obj) => {
						   
						   
						    RandomVector = Random.insideUnitSphere * Radius;
							targetPosition = new Vector3(initialPos.x+RandomVector.x, initialPos.y, initialPos.z +RandomVector.z);
		
						   if(hc.health <=0){
							   targetPosition = transform.position;
							   Destroy(this.gameObject);
						   }
							MoveShipLoop();

					   });
			}
}
