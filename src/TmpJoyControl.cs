/*
 * Switches the tank between single and double joystick control. Start applies the current mode,
 * and each click flips it, enabling one controller component and its NGUI control while disabling
 * the other.
 */
using UnityEngine;

public class TmpJoyControl : MonoBehaviour
{
    public GameObject tank;
    public GameObject SingleJoystick;
    public GameObject DoubleJoystick;

    /// <summary>
    /// Static, so the chosen mode is shared by all instances and kept for later loads of the scene
    /// while the app runs.
    /// </summary>
    private static bool isSingleJoystick = true;
	
    void Start()
    {
        if (isSingleJoystick)
        {
            tank.GetComponent<DoubleJoyStickController>().enabled = false;
            NGUITools.SetActive(DoubleJoystick, false);
            tank.GetComponent<SingleJoyStickController>().enabled = true;
            NGUITools.SetActive(SingleJoystick, true);
        }
        else
        {
            tank.GetComponent<SingleJoyStickController>().enabled = false;
            NGUITools.SetActive(SingleJoystick, false);
            tank.GetComponent<DoubleJoyStickController>().enabled = true;
            NGUITools.SetActive(DoubleJoystick, true);
        }
    }

    void OnClick()
    {
        // Flips the mode; starting from true, the first click selects the double joystick and the
        // second goes back to single.
        if (isSingleJoystick)
            isSingleJoystick = false;
        else
            isSingleJoystick = true;

        if (isSingleJoystick)
        {
            tank.GetComponent<SingleJoyStickController>().enabled = true;
            NGUITools.SetActive(SingleJoystick, true);

            tank.GetComponent<DoubleJoyStickController>().enabled = false;
            NGUITools.SetActive(DoubleJoystick, false);
        }

        else
        {
            tank.GetComponent<SingleJoyStickController>().enabled = false;
            NGUITools.SetActive(SingleJoystick, false);

            tank.GetComponent<DoubleJoyStickController>().enabled = true;
            NGUITools.SetActive(DoubleJoystick, true);
        }

    }

}
