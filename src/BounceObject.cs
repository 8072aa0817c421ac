using UnityEngine;

/*! Bounce Object *
 * 
 * @brief This component is used to move an object up and
 * down over a set amount of time based on a Sin function.
 * This is most useful for making an object like a billboard 
 * text display above an object so that it does not clip into
 * the object it's floating above.
*/
 

public class BounceObject : MonoBehaviour {
	#region privates
	private Vector3 startPosition;
	#endregion
	#region publics
	public bool Move = true;  ///only update positions in update if Move == true
	public Vector3 MoveVector = Vector3.up;  ///direction to move 
	public float MoveRange = 2.0f;  ///range from 0 to MoveRange for distance to move
	public float MoveSpeed = .5f;  ///speed to move (change how often sin pumps
	#endregion
	// Use this for initialization
	void Start () 
	{
		startPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Move)
		{
			// Sin swings -1..1, so the object moves MoveRange either side of its start, not only
			// above it; MoveSpeed 0.5 gives a period of about 12.6 seconds.
			transform.localPosition = startPosition + MoveVector * (MoveRange * Mathf.Sin(Time.timeSinceLevelLoad * MoveSpeed)); 
		}
	}
}
