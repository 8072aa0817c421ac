/*
 * Detonates its Explosives in array order, 0.1 seconds apart, skipping any that are already
 * disabled.
 */
using UnityEngine;
using System.Collections;

public class ExplosionManager : MonoBehaviour {


    public Explosive[] Explosives;

    void Start () {
	
	}
	
	
	void Update () {
	
	}

    public void AnimateExplosion()
    {
        StartCoroutine("AnimateExplosionRoutine");
    }

    IEnumerator AnimateExplosionRoutine()
    {
        foreach (Explosive explosive in Explosives)
        {
            if (explosive.enabled) //Necessary for getting the solution to work
            {
                explosive.Explode();
                // Disabling also makes this explosive ignore later collisions, so chain hits
                // cannot set it off again.
                explosive.enabled = false;
                yield return new WaitForSeconds(0.1f);
            }
        }

    }



}
