using UnityEngine;

public class EnemyPath : MonoBehaviour {
	
	public static EnemyPath INSTANCE;
	private EnemyMovePoint[] Path;
	
	/// <summary>
	/// Finds the scene's EnemyPath on first use and caches it.
	/// </summary>
	public static EnemyPath GetInstance()
	{
		if(!INSTANCE)
			INSTANCE = FindObjectOfType<EnemyPath>();
		
		return INSTANCE;
	}

	// Use this for initialization
	void Start () {
		
		Path = GetComponentsInChildren<EnemyMovePoint>();
	}
	
		// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// The int Random.Range excludes its max, so any index from 0 to Length-1 can be picked.
	/// </summary>
	public EnemyMovePoint GetRandomPoint()
	{
		return Path[Random.Range(0, Path.Length)];
	}
}
