/*
 * Jitters camTransform around the position it had when enabled, until the shake time runs out,
 * then restores it and disables itself.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Transform camTransform;
    public float shake;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1f;

    Vector3 originalPos;

    void OnEnable ()
    {
        originalPos = camTransform.localPosition;
    }

    void Update ()
    {
        if (shake > 0)
        {
            // Each frame adds a fresh random offset of up to shakeAmount.
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0f;
            camTransform.localPosition = originalPos;
            // Re-enabling for the next shake remembers the position afresh.
            enabled = false;
        }
    }
}
