using UnityEngine;

public class ShipController : MonoBehaviour
{
    public void fireRocket() { }
}
