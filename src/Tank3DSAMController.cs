/*
 * Enables the first Tank3DSAMCannon among its children when a PlayerTank-tagged collider enters
 * its trigger, which starts firing through the cannon's OnEnable, and disables that cannon when
 * the player leaves.
 */
using UnityEngine;

public class Tank3DSAMController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PlayerTank"))
        {
            Tank3DSAMCannon targetTracking = GetComponentInChildren<Tank3DSAMCannon>();
            targetTracking.enabled = false;
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerTank"))
        {
            Tank3DSAMCannon targetTracking = GetComponentInChildren<Tank3DSAMCannon>();
            targetTracking.enabled = true;
        }
    }
}
