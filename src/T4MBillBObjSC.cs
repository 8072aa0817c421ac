using UnityEngine;

/// <summary>
/// Billboarding Single Object
/// </summary>
public class T4MBillBObjSC : MonoBehaviour 
{
	/// <summary>
	/// HideInInspector only hides the public fields. They are still serialized with the object.
	/// </summary>
	[HideInInspector] 
	public Renderer Render;
	[HideInInspector] 
	public Transform	Transf;
}
