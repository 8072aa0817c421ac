/*
 * Counts the level's enemies, hooks the death events of the player's and every enemy's
 * HealthController, and keeps the HUD health bar and kill counter current. Start finds the player
 * and enemies by tag, EnemyDied lowers the remaining count and reports progress, and the level
 * completes when the count reaches zero or no tagged enemies remain. Player death ends the game.
 * Fail, success and per-kill analytics events go through GAManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Tank3DLevelController : MonoBehaviour
{
    // Player-Health
    [SerializeField]
    private HudScript hudscript;

    /// <summary>
    /// Enemies still alive; it starts equal to totalEnemies and drops by one per death event.
    /// </summary>
    private int enemyCount;
    private int totalEnemies;
    public int TotalEnemies
    {
        get
        {
            return totalEnemies;
        }
    }

    private HealthController playerHealthController;
    IEnumerator Start()
    {
        // The scene lookups below run only after the first fixed-update step has passed.
        yield return new WaitForFixedUpdate();
        // Setting Player Health controller
        GameObject obj = GameObject.FindGameObjectWithTag("PlayerTank");

        // When the tagged object is named Pelvis, the HealthController is looked for two parents
        // up instead.
        if (obj.name == "Pelvis")
        {
            obj = obj.transform.parent.parent.gameObject;
            Debug.Log(obj.name);
        }
        playerHealthController = obj.GetComponent<HealthController>();
        playerHealthController.onDeath += PlayerDied;


        GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyTank");
        GameObject[] sams = GameObject.FindGameObjectsWithTag("SAM");
        //Setting Enemy Controler for tanks
        totalEnemies = enemyCount = enemies.Length + sams.Length;

        // With no tagged enemies the level assumes three and takes them from the tutorial's Tank1
        // to Tank3 when a Tank3DGamePlayTutorial exists; otherwise the loop below sees an empty
        // array and subscribes nothing.
        if (totalEnemies == 0)
        {
            totalEnemies = enemyCount = 3;
            if (enemies == null || enemies.Length == 0)
            {
                Tank3DGamePlayTutorial gameplayTutorial = GameObject.FindObjectOfType<Tank3DGamePlayTutorial>();
                if (gameplayTutorial)
                {
                    enemies = new GameObject[3];
                    enemies.SetValue(gameplayTutorial.Tank1.gameObject, 0);
                    enemies.SetValue(gameplayTutorial.Tank2.gameObject, 1);
                    enemies.SetValue(gameplayTutorial.Tank3.gameObject, 2);
                }
            }
        }

        for (int i = 0; i < enemies.Length; i++)
        {
            // A tank's HealthController may be on the tank itself or on a child; tanks with
            // neither are skipped.
            HealthController hc = enemies[i].GetComponent<HealthController>();
            if (hc == null)
                hc = enemies[i].GetComponentInChildren<HealthController>();
            if (hc != null)
                hc.onDeath += EnemyDied;
        }
        // Setting Enemy Controller for SAM cannons

        for (int i = 0; i < sams.Length; i++)
        {
            // Each SAM-tagged object must carry a HealthController on itself.
            sams[i].GetComponent<HealthController>().onDeath += EnemyDied;
        }

        // Shows zero eliminated out of the total at the start.
        hudscript.UpdateEnemyCountAndBar(totalEnemies - enemyCount, totalEnemies);
    }

    public int EnemiesEliminated
    {
        get
        {
            return (totalEnemies - enemyCount);
        }
    }

    public int EnemiesCount
    {
        get
        {
            return totalEnemies;
        }
    }

    public int RemainingEnemies()
    {
        return EnemiesCount - EnemiesEliminated;
    }

    void Update()
    {
        if (playerHealthController != null)
        {
            hudscript.updateHealthBar(playerHealthController.health / playerHealthController.TotalHealth);
        }
    }

    void PlayerDied()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack().ToString() + ":Fail");
        hudscript.gameOver();
    }

    /// <summary>
    /// Also completes the level when no EnemyTank or SAM objects remain, even if the count is above
    /// zero. The kill number is logged after the decrement, so the third kill logs TankDestroyed3.
    /// </summary>
    void EnemyDied()
    {
        enemyCount--;
        // For example, with 5 total and 3 left the HUD receives 2 of 5.
        hudscript.UpdateEnemyCountAndBar(totalEnemies - enemyCount, totalEnemies);
        if (enemyCount <= 0 || ((GameObject.FindGameObjectsWithTag("EnemyTank").Length + GameObject.FindGameObjectsWithTag("SAM").Length) == 0))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack().ToString() + ":Success");
            hudscript.lvlComplete();
        }

        SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack().ToString() + ":TankDestroyed" + (totalEnemies - enemyCount).ToString());
    }
}
