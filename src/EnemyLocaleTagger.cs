/*
 * Shows the flag of one randomly chosen enemy of the player's saved country, and turns the object
 * toward the main camera every frame.
 */
using UnityEngine;

public class EnemyLocaleTagger : MonoBehaviour {

	
    public LocaleSelectionManager.Country EnumForRef;
    public Transform[] Flags;
    
    private GameObject MainCamera;

    // Use this for initialization
	void Start () {
		
      MainCamera = FindObjectOfType<CameraEffects>().myCamera;

	  int id = LocaleSelectionManager.GetLocale();
	  ActivateEnemyFor(id);

	}
	
	void Update () {
        if (MainCamera)
			transform.LookAt(MainCamera.transform.position);
	}

    private void ActivateEnemyFor(int Id)
	{
	    LocaleSelectionManager.Country ThisCountry = (LocaleSelectionManager.Country) Id;
        LocaleSelectionManager.Country[] Enemies = LocaleSelectionManager.EnemyMapping[ThisCountry];
        
		LocaleSelectionManager.Country EnemyId = Enemies[Random.Range(0, Enemies.Length)];
        // Flags is indexed by Country value, so Flags[3] is the France flag. Only the flag whose
        // index equals the chosen enemy stays active.
        for (int i = 0; i < Flags.Length; i++)
        {
			if(i == (int)EnemyId)
				Flags[i].gameObject.SetActive(true);
			else
                Flags[i].gameObject.SetActive(false);
        }
	}
}
