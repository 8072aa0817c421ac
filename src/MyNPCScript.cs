using UnityEngine;

public class MyNPCScript : MonoBehaviour
{

	private UnityEngine.NavMeshAgent agent;

	// Use this for initialization
	void Start ()
	{
		agent = GetComponent<UnityEngine.NavMeshAgent> ();
	}

	// Update is called once per frame
	void Update ()
	{
		// This is true only on the frame the button goes down, so holding it does not repeat.
		if (Input.GetMouseButtonDown (0)) //left mouse button clicked
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			// Only hits within 300 units move the agent. A miss keeps the current destination.
			if(Physics.Raycast(ray,out hit,300)){ //check boundary hit
				
				//debug log
				Debug.Log(hit.point);
				agent.SetDestination(hit.point);
			}
		}
	}
}
