/*
 * Drives a NavMeshAgent toward a random EnemyPath point, and picks a new point once it is within
 * twice the agent's speed of the current one.
 */
using UnityEngine;

public class TankAI : MonoBehaviour {

	NavMeshAgent _Agent;
	EnemyMovePoint _Target;
	
	// Use this for initialization
	void Start () {
	
		_Agent = GetComponent<NavMeshAgent>();
		
		_Target = EnemyPath.GetInstance().GetRandomPoint();
		
		_Agent.stoppingDistance = _Agent.speed;
	}
	
	// Update is called once per frame
	void Update () {
		
		// A speed of 5 gives a 10-unit arrival radius.
		if(Vector3.Distance(_Target.transform.position, transform.position) > _Agent.speed * 2)
			_Agent.SetDestination(_Target.transform.position);
		else
			_Target = EnemyPath.GetInstance().GetRandomPoint();
		
	}
}
