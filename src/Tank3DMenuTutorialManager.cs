/*
 * Decides on menu load which tutorial to show, using three integers stored in PlayerPrefs. If the
 * pre-play flag is zero, the pre-play tutorial is activated. Otherwise, if the post-play flag is
 * zero, the tutorial level track equals 3 and MainMenu.IsTutorialAllowed is true, the post-play
 * tutorial is activated and a design event is logged. RunTutorialAfterCheck repeats that second
 * check for calls made later, and the static accessors read and write the keys with 0 as the
 * default.
 */
using UnityEngine;

public class Tank3DMenuTutorialManager : MonoBehaviour
{
    public static bool IsGameplayDone = false;
    public static string TANK3D_PREPLAY_TUTORIAL_IS_DONE = "TANK3D_PREPLAY_TUTORIAL_IS_DONE";
    public static string TANK3D_POSTPLAY_TUTORIAL_IS_DONE = "TANK3D_POSTPLAY_TUTORIAL_IS_DONE";
    public static string TANK3D_TUTORIAL_LEVEL_TRACK = "TANK3D_TUTORIAL_LEVEL_TRACK";
    public Tank3DBeforePlayTutorial PrePlayTutorial;
    public Tank3DPostPlayTutorial PostPlayTutorial;
    // Use this for initialization
    void Start()
    {
        if (!IsPrePlayTutorialDone())
        {
            // Every branch of Start sets IsBackAllowed to true, including the post-play branch
            // when the level track is not 3.
            Constants.IsBackAllowed = true;
            this.PrePlayTutorial.gameObject.SetActive(true);
        }
        else if (!IsPostPlayTutorialDone())
        {
            Constants.IsBackAllowed = true;
            if (GetTutorialLevelTrack() == 3)
            {
                if (MainMenu.IsTutorialAllowed)
                {
                    Constants.IsBackAllowed = true;
                    this.PostPlayTutorial.gameObject.SetActive(true);
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + (3) + ":Success:Upgrades");
                }
            }
        }
        else
        {
            Constants.IsBackAllowed = true;
        }
    }

    public void RunTutorialAfterCheck()
    {
        if (!IsPostPlayTutorialDone())
        {
            if (GetTutorialLevelTrack() == 3)
            {
                if (MainMenu.IsTutorialAllowed)
                {
                    Constants.IsBackAllowed = true;
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + (3) + ":Success:Upgrades");
                    this.PostPlayTutorial.gameObject.SetActive(true);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void SetPrePlayTutorialDone(int val)
    {
        PlayerPrefs.SetInt(TANK3D_PREPLAY_TUTORIAL_IS_DONE, val);
    }
    public static int GetPrePlayTutorialDone()
    {
        return PlayerPrefs.GetInt(TANK3D_PREPLAY_TUTORIAL_IS_DONE, 0);
    }

    /// <summary>
    /// Any stored value other than 0 counts as done. A missing key reads as not done, and
    /// SetPrePlayTutorialDone(0) marks the tutorial as not done again.
    /// </summary>
    public static bool IsPrePlayTutorialDone()
    {
        return !(PlayerPrefs.GetInt(TANK3D_PREPLAY_TUTORIAL_IS_DONE, 0) == 0);
    }

    public static void SetPostPlayTutorialDone(int val)
    {
        PlayerPrefs.SetInt(TANK3D_POSTPLAY_TUTORIAL_IS_DONE, val);
    }
    public static int GetPostPlayTutorialDone()
    {
        return PlayerPrefs.GetInt(TANK3D_POSTPLAY_TUTORIAL_IS_DONE, 0);
    }

    public static bool IsPostPlayTutorialDone()
    {
        return !(PlayerPrefs.GetInt(TANK3D_POSTPLAY_TUTORIAL_IS_DONE, 0) == 0);
    }

    public static void SetTutorialLevelTrack(int val)
    {
        PlayerPrefs.SetInt(TANK3D_TUTORIAL_LEVEL_TRACK, val);
    }
    /// <summary>
    /// A missing key reads 0, so the post-play tutorial stays hidden until SetTutorialLevelTrack
    /// stores 3.
    /// </summary>
    public static int GetTutorialLevelTrack()
    {
        return PlayerPrefs.GetInt(TANK3D_TUTORIAL_LEVEL_TRACK, 0);
    }
    
}
