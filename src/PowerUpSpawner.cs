using UnityEngine;

public class PowerUpSpawner : MonoBehaviour
{
    public static PowerUpSpawner INSTANCE;

    public static PowerUpSpawner GetInstance()
    {
        if (!INSTANCE)
            INSTANCE = FindObjectOfType<PowerUpSpawner>();
        return INSTANCE;
    }

    // Hides the pickup; an item already hidden or destroyed is left alone.
    public void Reclaim(PickUpItem item)
    {
        if (item)
            item.gameObject.SetActive(false);
    }
}
