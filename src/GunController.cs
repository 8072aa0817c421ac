using UnityEngine;

public class GunController : MonoBehaviour
{
    public void fire() { }
}
