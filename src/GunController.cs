/*
 * Spawns a bullet at this transform and sends it forward at bulletSpeed.
 */
using UnityEngine;

public class GunController : MonoBehaviour
{
    public GameObject bulletPrefab;
    public float bulletSpeed = 150f;

    public void fire()
    {
        GameObject bullet = Instantiate(bulletPrefab, transform.position, transform.rotation) as GameObject;
        // The prefab needs a Rigidbody.
        bullet.GetComponent<Rigidbody>().velocity = transform.forward * bulletSpeed;
    }
}
