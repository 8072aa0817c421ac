using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the arrows one at a time at ArrowsPerSecond, hides them all after the last one, and
/// repeats.
/// </summary>
public class Tank3DAnimator : MonoBehaviour
{
    public Transform[] Arrows;
    public int ArrowsPerSecond;
    void OnEnable()
    {
        HideArrows();
        StartCoroutine(AnimateArrows());
    }

    void OnDisable()
    {
        // Enabling all arrows in case the kill class doesnt manage deactivation of the script
        foreach (Transform arrow in Arrows)
        {
            if (arrow != null)
            {
                arrow.gameObject.SetActive(true);
            }
        }
    }
    IEnumerator AnimateArrows()
    {

        int index = 0;
        while (true)
        {
            // ArrowsPerSecond must be positive. For example, 4 shows an arrow every 0.25 s, so 8
            // arrows cycle in 2 s.
            yield return new WaitForSeconds(1f / ArrowsPerSecond);
            // After the last arrow has shown for a step, all are hidden and the first shows again.
            if (index == Arrows.Length)
            {
                index = 0;
                HideArrows();
            }
            Arrows[index++].gameObject.SetActive(true);
        }
    }

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void HideArrows()
    {
        // Every entry must be assigned. OnDisable skips null entries, but this method does not.
        foreach (Transform arrow in Arrows)
        {
            arrow.gameObject.SetActive(false);
        }
    }
}
