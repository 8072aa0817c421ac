using UnityEngine;

public class LocalityItem : MonoBehaviour {
	
    public LocaleSelectionManager.Country _Country;
    private int Id;
    public int ID {
        get{
            return Id;
        }
    }

    // Use this for initialization
	void Start () {
        // ID reads 0 until this Start runs, whatever _Country holds.
        Id = (int)_Country;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
