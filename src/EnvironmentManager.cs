using UnityEngine;

public class EnvironmentManager : MonoBehaviour
{
    public void SetEnvironmentActive(bool active) { }
}
