using UnityEngine;

public class SwitchScreenScript : MonoBehaviour
{
    public static string Target;
}
