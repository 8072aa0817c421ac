using UnityEngine;

/// <summary>
/// Marker component; it holds no data or logic of its own.
/// </summary>
public class EnforcedPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
