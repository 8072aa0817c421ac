/*
 * Fires the rocket at the object tagged PlayerTank, doing nothing if none exists.
 */
using UnityEngine;

public class ShipController : MonoBehaviour
{
    public RocketController rocket;

    public void fireRocket()
    {
        GameObject player = GameObject.FindGameObjectWithTag("PlayerTank");
        if (player)
            rocket.fire(player.transform);
    }
}
