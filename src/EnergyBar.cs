using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    public void updateBar(float energy) { }
}
