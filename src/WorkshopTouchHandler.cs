using UnityEngine;

/// <summary>
/// On the workshop tank model: while enabled, a horizontal mouse drag spins it about y.
/// </summary>
public class WorkshopTouchHandler : MonoBehaviour
{
    public GameObject workShopCam;
    const float DegreesPerPixel = 0.5f;
    bool dragging;
    float lastX;

    public void enableTouchHandler()
    {
        enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            float x = Input.mousePosition.x;
            if (dragging)
                transform.Rotate(0, (lastX - x) * DegreesPerPixel, 0);
            lastX = x;
            dragging = true;
        }
        else
            dragging = false;
    }
}
