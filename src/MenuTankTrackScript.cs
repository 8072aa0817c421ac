using UnityEngine;

/// <summary>
/// The menu tank idling: while ShakeEnabled, it jitters a little around its start position.
/// </summary>
public class MenuTankTrackScript : MonoBehaviour
{
    public static bool ShakeEnabled;
    Vector3 start;

    void Start()
    {
        start = transform.localPosition;
    }

    void Update()
    {
        if (ShakeEnabled)
            transform.localPosition = start + Random.insideUnitSphere * 0.01f;
    }
}
