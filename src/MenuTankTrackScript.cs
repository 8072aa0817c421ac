using UnityEngine;

public class MenuTankTrackScript : MonoBehaviour
{
    public static bool ShakeEnabled;
}
