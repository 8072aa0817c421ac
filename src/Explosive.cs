/*
 * A barrel that, when hit by a tank or rocket while enabled, asks its parent ExplosionManager to
 * detonate the whole group; Explode plays the effect and pushes the body.
 */
using UnityEngine;

public class Explosive : MonoBehaviour {

    float ForceImpact = 400f;

	

	void Start () {
	
	}
	
	
	void Update () {
	
	}

    public void Explode()
    {
        EffectsManager.GetInstance().AnimateBarrelExplosion(transform.position);
        Vector2 random = Random.insideUnitCircle;
        // The push points mostly upward: a random offset inside the unit circle plus 1 up,
        // normalized, so (0.6, 1, 0) becomes about (0.51, 0.86, 0), times 400.
        Vector3 v = new Vector3(random.x, 1, random.y);
        GetComponent<Rigidbody>().AddForce(v.normalized * ForceImpact);
    }

    void OnCollisionEnter( Collision collision)
    {
        if (!enabled) //Necessary for getting the solution to work
        {
            return;
        }
        if (collision.collider.CompareTag("PlayerTank") ||
            collision.collider.CompareTag("EnemyTank")  ||
            collision.collider.CompareTag("Rocket"))
        {
            GetComponentInParent<ExplosionManager>().AnimateExplosion();
        }
    }


}
