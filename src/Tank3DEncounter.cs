/*
 * Acts as a trigger zone: when a collider tagged PlayerTank enters it, it reports its Id through
 * the static OnTankEncounter event, and it does nothing if no handler is subscribed.
 */
using UnityEngine;

public class Tank3DEncounter : MonoBehaviour
{
    public int Id = 0;

    public static System.Action<int> OnTankEncounter;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("PlayerTank"))
        {
            if (OnTankEncounter != null)
            {
                OnTankEncounter(Id);
            }
        }
        
    }

    void OnTriggerExit(Collider other)
    {
    }

    void OnTriggerStay(Collider other)
    {
    }
}
