/*
 * Each LateUpdate shows the follow camera's height and distance rounded to one decimal; for
 * example, 2.347 becomes 23.47, rounds to 23 and shows as 2.3.
 */
using UnityEngine;

public class tmpCamControl : MonoBehaviour {
    public GameObject heightLabel;
    public GameObject distanceLabel;


	void LateUpdate () {
       heightLabel.GetComponent<UILabel>().text = "height: "+ Mathf.Round(SmoothFollow.localHeight * 10) / 10;
        distanceLabel.GetComponent<UILabel>().text = "dist: " + Mathf.Round(SmoothFollow.distance * 10) / 10;
	}

}
