using UnityEngine;

/// <summary>
/// Marker component; EnemyPath collects these from its children as waypoints.
/// </summary>
public class EnemyMovePoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
