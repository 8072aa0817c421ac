using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Transform camTransform;
    public float shake;
}
