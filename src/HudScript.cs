/*
 * Drives the gameplay HUD: the kill counter and bar, the health bar and the end panels. gameOver
 * or lvlComplete shows a panel and calls EndLevel. EndLevel banks the mission's earnings, records
 * progress on a win and schedules ReturnToMenu, which marks how the menu is entered and loads the
 * loading scene.
 */
using UnityEngine;

public class HudScript : MonoBehaviour
{
    public TextMesh killText;
    public Transform killBar;
    public Transform healthBar;
    public GameObject gameOverPanel;
    public GameObject levelCompletePanel;
    public float returnDelay = 3f;

    int kills;
    bool ended;
    bool tutorial;

    void Start ()
    {
        // A tutorial is assumed whenever a Tank3DGamePlayTutorial exists in the scene.
        tutorial = FindObjectOfType<Tank3DGamePlayTutorial>() != null;
        gameOverPanel.SetActive(false);
        levelCompletePanel.SetActive(false);
    }

    public void UpdateEnemyCountAndBar(int eliminated, int total)
    {
        kills = eliminated;
        killText.text = eliminated + "/" + total;
        // Bars fill by x scale, so 3 of 12 kills gives 0.25.
        SetX(killBar, (float)eliminated / total);
    }

    public void updateHealthBar(float fraction)
    {
        SetX(healthBar, Mathf.Clamp(fraction, 0f, 1f));
    }

    public void gameOver()
    {
        // The ended flag makes the first ending win, so earnings are banked only once.
        if (ended) return;
        gameOverPanel.SetActive(true);
        EndLevel(false);
    }

    public void lvlComplete()
    {
        if (ended) return;
        levelCompletePanel.SetActive(true);
        EndLevel(true);
    }

    static void SetX(Transform t, float x)
    {
        Vector3 s = t.localScale;
        s.x = x;
        t.localScale = s;
    }

    // Banks the mission earnings and records progress, then returns to the menu.
    void EndLevel(bool complete)
    {
        ended = true;
        Constants.setPlayerCash(Constants.getPlayerCash() + Constants.currentCash);
        // Coins go through ServerPreference, while cash is added straight to the saved balance.
        ServerPreference.AddGold(Constants.currentCoin);
        if (complete)
        {
            // latestLevel only ever rises.
            if (Constants.Selected_Level > PreferenceManager.latestLevel)
                PreferenceManager.latestLevel = Constants.Selected_Level;
            // XP is a tenth of the mission cash, rounded down: 250 cash gives 25 XP.
            if (PreferenceManager.addXP(Constants.currentCash / 10))
                Constants.ShouldShowLevelUp = true;
            Constants.CachedServerData_GangBO.killPoints += kills;
            Tank3DMenuTutorialManager.SetTutorialLevelTrack(Constants.Selected_Level);
        }
        if (tutorial)
            Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
        // The delay leaves the end panel on screen before leaving the scene.
        Invoke("ReturnToMenu", returnDelay);
    }

    void ReturnToMenu()
    {
        Constants.FromNextOrMenu = true;
        if (tutorial)
            Constants.isComingFromTutorial = true;
        else
            Constants.isComingFromGameplay = true;
        // The loading scene reads this target to know which scene to open next.
        SwitchScreenScript.Target = "MainMenu";
        Application.LoadLevel("LoadingScene");
    }
}
