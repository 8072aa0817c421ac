/*
 * Handles the HUD buttons for fire, continuous fire, zoom and scene reset, finding player tanks by
 * tag and shaking the main camera on each shot. fireButton starts a reload that Update advances
 * each frame until rateOfFire seconds have passed, filling reloadBar along the way. Code outside
 * this class can overwrite rateOfFire, as PlayerAttributesLoader does.
 */
using UnityEngine;

public class tempEvent : MonoBehaviour
{
    [SerializeField]
    private UISprite reloadBar;
    public float rateOfFire = 3;
    private float reloadTime = 3;
    private bool canFire = true;
    private bool canContinuesFire=true;

    void OnClick()
    {
        // OnClick chooses the action by this object's name, so one script serves several buttons.
        if (gameObject.name.Equals("fireBTN"))
        {
            GameObject[] allPlayerTank= GameObject.FindGameObjectsWithTag("PlayerTank");

            foreach (GameObject t in allPlayerTank)
            {
                if (t.name.Equals("PlayerTank"))
                {
                    t.GetComponent<TankController>().fireRocket();
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().fireShakeCamera();
                }
            }

        }
        if (gameObject.name.Equals("ZoomButton"))
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().changeZoom();
        }
        else if (gameObject.name.Equals("ResetButton"))
        {
            Application.LoadLevel(0);
        }
    }

    public void fireButton()
    {
        if (!canFire)
            return;
        // Blocks further shots until Update finishes the reload.
        canFire = false;
        reloadTime = 0;
        reloadBar.fillAmount = 0f;
        GameObject[] allPlayerTank = GameObject.FindGameObjectsWithTag("PlayerTank");

        foreach (GameObject t in allPlayerTank)
        {
            if (t.name.Contains("PlayerTank"))
            {
                t.GetComponent<BotControl>().fireRocket();
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().fireShakeCamera();
            }
        }
    }

    public void ContinuesFiringButton()
    {

        if (canContinuesFire)
        {
            GameObject[] allPlayerTank = GameObject.FindGameObjectsWithTag("PlayerTank");
            
            foreach (GameObject t in allPlayerTank)
            {
                if (t.name.Contains("PlayerTank"))
                {
                    t.GetComponent<BotControl>().fireGunBullets();
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().fireShakeCameraForGun();
                }
            }
        }
    }

    
    void Update()
    {
        if (!canFire)
        {
            reloadTime += Time.deltaTime;
            // The fill grows linearly: with rateOfFire 3, the bar is half full after 1.5 seconds,
            // and at 3 seconds firing is allowed again and the bar is set to exactly 1.
            reloadBar.fillAmount = (reloadTime/rateOfFire);

            if (reloadTime >= rateOfFire)
            {
                canFire = true;
                reloadBar.fillAmount = 1f;
            }
        }
    }

    public void reset() 
    {
        // Loads the scene by name, whereas the ResetButton click loads build index 0.
        Application.LoadLevel("LevelScene");
    }

    public void zoom() 
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraEffects>().changeZoom();
    }
}
