using UnityEngine;

public class PowerUpSpawner : MonoBehaviour
{
    public static PowerUpSpawner GetInstance() { return null; }
    public void Reclaim(PickUpItem item) { }
}
