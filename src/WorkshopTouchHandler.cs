using UnityEngine;

public class WorkshopTouchHandler : MonoBehaviour
{
    public GameObject workShopCam;
    public void enableTouchHandler() { }
}
