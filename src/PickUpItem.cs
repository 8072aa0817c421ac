/*
 * A power-up of one kind that returns itself to the PowerUpSpawner after Age seconds, or when the
 * player tank touches it, in which case the player's PowerUpManager applies it first.
 */
using UnityEngine;
using System.Collections;

public class PickUpItem : MonoBehaviour {

    public enum PickUpItemEnumeration { NOS, SHIELD, HEALTH, EMP, ROCKETS}
    public PickUpItemEnumeration PickUpType;
    float Age = 20f;
    float AgeOutDistance = 50f;
    float RotationSpeed = 180f;
	

	void Start () {

        StartCoroutine("AgeOut");

    }
	
	

	void Update () {
	
	}

    IEnumerator AgeOut()
    {
        yield return new WaitForSeconds(Age);
        PowerUpSpawner.GetInstance().Reclaim(this);
    }
	

    void OnTriggerEnter( Collider col)
    {
        if (col.gameObject.CompareTag("PlayerTank"))
        {
            // Only the player tank collects; an enemy tank touching it has no effect.
            col.GetComponent<PowerUpManager>().PowerUpAcquired(PickUpType);
            PowerUpSpawner.GetInstance().Reclaim(this);
        }
        else if (col.gameObject.CompareTag("EnemyTank"))
        {

        }
        

    }


}
