using UnityEngine;

public class FillerBar : MonoBehaviour
{
    public void updateBar(float value) { }
}
