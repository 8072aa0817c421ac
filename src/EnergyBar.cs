using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    public GameObject[] bars;

    // Bar i is lit when at least i+1 points remain.
    public void updateBar(float energy)
    {
        for (int i = 0; i < bars.Length; i++)
            bars[i].SetActive(i + 1 <= energy);
    }
}
