/*
 * Drives an enemy's firing timer and its trigger-zone reactions to the object tagged PlayerTank.
 * Update counts in-range seconds into lastTime. For a hover ship, it fires through shipController
 * each time lastTime passes a reload time, which is re-rolled between minTime and maxTime after
 * every shot. The trigger callbacks switch on the parent EnemyTankAI when the player enters and
 * send the nav agent back to its start position when the player leaves. Start must run first,
 * because it caches the player, the agent and the start point.
 */
using UnityEngine;
using System.Collections;
using System;

public class AIController : MonoBehaviour
{
	public GameObject tankObject;
	public EnemyBotControl tankController;
	public ShipController shipController;
	public bool IsTank = true;
	public float reloadTime = 5.0f;
	public bool fireTrigger = true;
	public float distanceThreshold = 80.0f;
	public GameObject turret;
	public bool canTriggerOnHit = false;
	public bool canCallForHelp = false;
	public int minHealthForHelp = 0;
	public bool canGoForHelp = false;
	public int batchId = 0;
	public int batchIdForHelp = 1;
	public bool helperIsDifferentBatch = false;
	public bool callHelpAfterDeath = false;
	
	private NavMeshAgent agent;
	private Vector3 defaultLocation;
	private float lastTime;
	

	//Boss Variables
	public bool IsBoss;
	public RocketController[] BossRocketControllers;
	float[] LastTime;
	public float TimeFromReload;

	private Transform player;

	public bool PlayerInRange;

    public bool isHoverShip;

	public float maxTime;
	public float minTime;

	public bool FLAG;

	EnemyTankAI enemyTankAI;
	
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("PlayerTank").transform;
		enemyTankAI = transform.GetComponentInParent<EnemyTankAI>();

		StartCoroutine("WaitForBeginPress");
		reloadTime = UnityEngine.Random.Range(minTime,maxTime);
		agent = tankObject.GetComponentInParent<NavMeshAgent>();
		defaultLocation = tankObject.transform.position;
		
		// Seeds the timer so the first shot comes TimeFromReload seconds after the player is in
		// range: with reloadTime 5 and TimeFromReload 2, lastTime starts at 3.
		lastTime = reloadTime - TimeFromReload;

		LastTime = new float[BossRocketControllers.Length];

		for(int i = 0; i < BossRocketControllers.Length; i++){
			LastTime[i] = reloadTime - 4 * i;
		}
	}
	
	void Update ()
	{
		if(player!=null && Vector3.Distance(transform.position, player.position) < distanceThreshold)
		{
            // The timer only advances while the player is within distanceThreshold, so time spent
            // out of range does not count toward the reload.
            lastTime += Time.deltaTime;
			PlayerInRange = true;
			if(lastTime > reloadTime && fireTrigger == true)
			{
                lastTime = 0;
                if (isHoverShip)
                {
                    shipController.fireRocket();
                }
				reloadTime = UnityEngine.Random.Range(minTime,maxTime);
			}
		}
		else
		{
			PlayerInRange = false;
		}
	}
	
	IEnumerator WaitForBeginPress ()
	{
		float threshold = distanceThreshold;
		distanceThreshold = 0;
		distanceThreshold = threshold;
		yield return null;
	}
	
	private void MoveToDefaultLocation(){
        if (agent != null && agent.enabled)
        {
            agent.SetDestination(defaultLocation);
        }
	}
	
	void OnTriggerExit (Collider other)
	{
		//when the player leaves the region, back to default
		if(other.gameObject.CompareTag("PlayerTank"))
		{
			// The destination is the tank position captured in Start, not wherever the agent was
			// heading when the player left.
			MoveToDefaultLocation();
		}
	}
	
	void OnTriggerEnter (Collider col)
	{
		// Any collider sets the flag, but only a player-tagged one clears it below, so that block
		// runs once per entry.
		FLAG = true;
	}

	// When Player is inside the patrol range. 
	void OnTriggerStay (Collider other)
	{
		if(FLAG == true)
		{
			if(other.CompareTag("PlayerTank") || other.CompareTag("playerPelvis"))
			{
				lastTime += 1 * Time.deltaTime;
				if (agent != null && agent.enabled)
				{
					enemyTankAI.enabled = true;
				}
				if (lastTime > reloadTime){
					if (agent != null && agent.enabled)
					{
						enemyTankAI.enabled = true;
					}
				}
				FLAG = false;
			}
		}


	}
}
