using UnityEngine;

public class CameraRotation : MonoBehaviour
{
}
