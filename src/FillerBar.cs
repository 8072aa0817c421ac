using UnityEngine;

public class FillerBar : MonoBehaviour
{
    public float maxValue = 100f;
    public Transform fill;

    // value is an absolute health, not a fraction.
    public void updateBar(float value)
    {
        Vector3 s = fill.localScale;
        s.x = Mathf.Clamp(value / maxValue, 0f, 1f);
        fill.localScale = s;
    }
}
