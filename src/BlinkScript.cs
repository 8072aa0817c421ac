/*
 * Places the object at the shared warning-disc height on Start, then toggles its renderer on and
 * off every BlinkTime seconds for as long as the coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class BlinkScript : MonoBehaviour
{
    public float BlinkTime;
    /// <summary>
    /// Tank3DSAMCannon reads this as the height at which a rocket's dive ends.
    /// </summary>
    public static float WarningDiscHeight = -65f;

    // Use this for initialization
    void Start()
    {
        transform.position = new Vector3(transform.position.x, WarningDiscHeight, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        StartCoroutine("StartBlinking");
    }

    void OnDisable()
    {
    }

    IEnumerator StartBlinking()
    {
        while (true)
        {
            yield return new WaitForSeconds(BlinkTime);
            renderer.enabled = !renderer.enabled;
        }
    }

}
