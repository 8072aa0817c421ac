/*
 * Each LateUpdate puts this object distance behind and localHeight above target, then turns it to
 * face target.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public static float distance = 10f;
    public static float localHeight = 5f;

    void LateUpdate ()
    {
        if (!target) return;
        transform.position = target.position - target.forward * distance + Vector3.up * localHeight;
        transform.LookAt(target);
    }
}
