/*
 * Picks the player's tank from the tanks array using the saved selection or a promo weapon
 * override, activates it, points the follow camera at it, and copies its saved health, damage and
 * fire rate into the scene. Awake does this loading, so Start can rely on the tank field when it
 * enables one joystick controller and its NGUI control while disabling the other.
 */
using UnityEngine;

public class PlayerAttributesLoader : MonoBehaviour
{
    public GameObject[] tanks;
    public GameObject SingleJoystick;
    public GameObject DoubleJoystick;
    private GameObject tank; //player controlled tank

    /// <summary>
    /// Static, so its value is shared by every instance; Start reads it to choose the joystick
    /// scheme.
    /// </summary>
    private static bool isSingleJoystick=true;
	// Use this for initialization
	void Awake ()
    {
        //track mission start for game analytics
        GAManager.Instance.LogDesignEvent("Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack());
        GAManager.Instance.LogDesignEvent("Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack() + ":Start");
        int index;
        // CODE TO LOAD TANK AS PER SELECTION
        
        //retrieving index to load tank
        index = PreferenceManager.getSelectedGun() - 1;

        if (Constants.retryWithPromoTank && Constants.discountedWeaponInfo != null)
        {
            index = (int) Constants.discountedWeaponInfo.id - 1;
        }

        tank = tanks[index];
        tank.SetActive(true);

        FindObjectOfType<SmoothFollow>().target = tank.GetComponentInChildren<CameraRotation>().transform;

        tank.GetComponentInChildren<HealthController>().health = PreferenceManager.getAirGunStability(index);

        GameObject.Find("HUDCamera").GetComponent<tempEvent>().rateOfFire = PreferenceManager.getAirGunZoom(index);

        tank.GetComponentInChildren<HealthController>().damage = PreferenceManager.getAirGunDamage(index);
	}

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
}
