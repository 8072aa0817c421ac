/*
 * Shows or hides one assigned environment object.
 */
using UnityEngine;

public class EnvironmentManager : MonoBehaviour
{
    public GameObject environment;

    public void SetEnvironmentActive(bool active)
    {
        environment.SetActive(active);
    }
}
