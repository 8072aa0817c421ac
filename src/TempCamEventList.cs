/*
 * Nudges the shared static follow-camera distance or local height by 0.1 per click, picking which
 * one by this button's object name; other names change nothing.
 */
using UnityEngine;

public class TempCamEventList : MonoBehaviour {

    void OnClick()
    {
        if (gameObject.name.Equals("decD"))
        {
            SmoothFollow.distance -= 0.1f;
        }
        else if (gameObject.name.Equals("incD"))
        {
            SmoothFollow.distance += 0.1f;
        }
        else if (gameObject.name.Equals("decH"))
        {
            SmoothFollow.localHeight -= 0.1f;
        }
        else if (gameObject.name.Equals("incH"))
        {

            SmoothFollow.localHeight += 0.1f;
        }

    }

}
