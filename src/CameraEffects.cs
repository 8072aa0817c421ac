/*
 * Shakes the camera for firing and hits, and toggles zoom. Each shake hands a duration to the
 * sibling CameraShake and enables it. Zoom flips between two fields of view and tells listeners
 * the new state.
 */
using System;
using UnityEngine;

public class CameraEffects : MonoBehaviour
{
    public static event Action<bool> OnZoomChanged;
    public GameObject myCamera;
    public float normalFov = 60f;
    public float zoomFov = 30f;

    bool isZoomed;

    /// <summary>
    /// The numbers are shake durations, which CameraShake counts down by decreaseFactor per second.
    /// </summary>
    public void fireShakeCamera() { Shake(0.1f); }
    public void fireShakeCameraForGun() { Shake(0.05f); }
    public void hitShakeCamera() { Shake(0.3f); }

    void Shake(float time)
    {
        CameraShake cs = GetComponent<CameraShake>();
        // This is filled in before enabling because CameraShake.OnEnable reads camTransform at
        // once.
        if (cs.camTransform == null)
            cs.camTransform = GetComponentInChildren<Camera>().transform;
        cs.shake = time;
        cs.enabled = true;
    }

    public void changeZoom()
    {
        isZoomed = !isZoomed;
        GetComponentInChildren<Camera>().fieldOfView = isZoomed ? zoomFov : normalFov;
        if (OnZoomChanged != null)
            OnZoomChanged(isZoomed);
    }
}
