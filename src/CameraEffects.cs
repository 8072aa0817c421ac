using System;
using UnityEngine;

public class CameraEffects : MonoBehaviour
{
    public static event Action<bool> OnZoomChanged;
    public GameObject myCamera;
    public void fireShakeCamera() { }
    public void fireShakeCameraForGun() { }
    public void hitShakeCamera() { }
    public void changeZoom() { }
}
