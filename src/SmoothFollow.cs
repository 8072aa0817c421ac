using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public static float distance = 10f;
    public static float localHeight = 5f;
}
