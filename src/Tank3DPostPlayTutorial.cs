/*
 * Runs a step-by-step upgrade tutorial in the menu by showing one pointer object (an enforcer) at
 * a time and hiding it once the player presses the matching button. Handlers are wired to menu and
 * store events in OnEnable. Start shows the store pointer, and then the store, turret or engine,
 * upgrade, back and battle presses each hide the current pointer and show the next. The id and
 * AvoidTurret fields carry state between these handlers, and each shown pointer gets its caption
 * typed out letter by letter through ActivateObject. Reaching battle or level 2 marks the tutorial
 * done.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Tank3D post play tutorial.
/// This is a post play tutorial.
/// What should this tutorial do?
/// a) Describe the details of the available upgrades.
/// b) Tell the player what to upgrade.
/// c) Tell the player how to upgrade.
/// </summary>
public class Tank3DPostPlayTutorial : MonoBehaviour
{
    public Transform CoinUpgrade;
    public Transform ORButton;
    public Transform CashButton;
    public Transform UpgradePanelDismissButton;

    public Transform StoreEnforcer;
    public Transform TurretEnforcer;
    public Transform EngineEnforcer;
    public Transform UpgradeEnforcer;
    public Transform BackEnforcer;
    public Transform LevelsEnforcer;
    public Transform Level2Enforcer;

    /// <summary>
    /// The store step sets this to 0 and the engine step sets it to 1. OnUpgradePressed only moves
    /// on to the back step while it is 0, and OnEnginePressed only shows the upgrade pointer while
    /// it is 0.
    /// </summary>
    int id = 0;// 0 - Turret, 1- Engine

    /// <summary>
    /// Set after an upgrade so the next turret press skips re-showing the upgrade pointer; that
    /// press clears it again.
    /// </summary>
    bool AvoidTurret = false;

    #region SUBSCRIBER API

    void OnEnable()
    {
        MainMenu.OnUpgradePressedEvent += OnStorePressed;
        NewStoreScript.OnDamageEvent += OnTurretPressed;
        NewStoreScript.OnClipSizeEvent += OnEnginePressed;
        NewStoreScript.UpgradeWithCashEvent += OnUpgradePressed;
        MainMenu.OnBackPressed += OnBackPressed;
        MainMenu.OnBackButtonRevoke += RevokeBackOption;
        MainMenu.OnPlayPressed += OnLevelsPressed;
        LevelButtonsInitializer.OnLevel2Selected += Level2Pressed;
    }

    /// <summary>
    /// Unsubscribing mirrors OnEnable, so the static events hold no handlers of a disabled or
    /// destroyed tutorial.
    /// </summary>
    void OnDisable()
    {
        MainMenu.OnUpgradePressedEvent -= OnStorePressed;
        NewStoreScript.OnDamageEvent -= OnTurretPressed;
        NewStoreScript.OnClipSizeEvent -= OnEnginePressed;
        NewStoreScript.UpgradeWithCashEvent -= OnUpgradePressed;
        MainMenu.OnBackPressed -= OnBackPressed;
        MainMenu.OnBackButtonRevoke -= RevokeBackOption;
        MainMenu.OnPlayPressed -= OnLevelsPressed;
        LevelButtonsInitializer.OnLevel2Selected -= Level2Pressed;
    }

    void OnStorePressed()
    {
        ORButton.gameObject.SetActive(false);
        CoinUpgrade.gameObject.SetActive(false);
        CashButton.gameObject.SetActive(false);
        StoreEnforcer.gameObject.SetActive(false);
        ActivateObject(TurretEnforcer, "Select Cannon for upgrades", 28);
        id = 0;
    }

    void OnTurretPressed()
    {
        UpgradePanelDismissButton.gameObject.SetActive(false);
        if (!AvoidTurret)
        {
            CoinUpgrade.gameObject.SetActive(false);
            ORButton.gameObject.SetActive(false);
            TurretEnforcer.gameObject.SetActive(false);
            CashButton.gameObject.SetActive(true);
            EngineEnforcer.gameObject.SetActive(false);
            ActivateObject(UpgradeEnforcer, "Select upgrade for upgrades", 28);
        }
        AvoidTurret = false;

        GAManager.Instance.LogDesignEvent("Mission" + 3 + ":Success:Upgrades:Turret");
    }

    void OnEnginePressed()
    {
        UpgradePanelDismissButton.gameObject.SetActive(false);
        CashButton.gameObject.SetActive(true);
        ORButton.gameObject.SetActive(false);
        CoinUpgrade.gameObject.SetActive(false);
        if (id == 0)
        {
            EngineEnforcer.gameObject.SetActive(false);
            ActivateObject(UpgradeEnforcer, "Select upgrade for upgrades", 28);
        }
        id = 1;
    }

    void OnUpgradePressed()
    {
        UpgradeEnforcer.gameObject.SetActive(false);
        if (id == 0)
        {
            AvoidTurret = true;
            CashButton.gameObject.SetActive(false);
            // Sets the shared back-allowed flag before pointing at the back button;
            // RevokeBackOption clears it when the menu raises that event.
            Constants.IsBackAllowed = true;
            ActivateObject(BackEnforcer, "Hit back button to go back", 28);
        }
        GAManager.Instance.LogDesignEvent("Mission" + 3 + ":Success:Upgrades:Turret:UpgradeSuccess");
    }

    void RevokeBackOption()
    {
        Constants.IsBackAllowed = false;
    }

    void OnBackPressed()
    {
        BackEnforcer.gameObject.SetActive(false);
        ActivateObject(LevelsEnforcer, "Select Battle button to continue", 28);
    }

    void OnLevelsPressed()
    {
        LevelsEnforcer.gameObject.SetActive(false);
        Tank3DMenuTutorialManager.SetPostPlayTutorialDone(1);
        GAManager.Instance.LogDesignEvent("Mission" + 3 + ":Success:Upgrades:Turret:UpgradeSuccess:Battle");
        GAManager.Instance.LogDesignEvent("Mission" + 3 + ":Success:Upgrades:Turret:UpgradeSuccess:Battle:MissionScreen");
    }

    void Level2Pressed()
    {
        Level2Enforcer.gameObject.SetActive(false);
        Tank3DMenuTutorialManager.SetPostPlayTutorialDone(1);
    }
    #endregion

    #region MONOBEHAVIOUR API

    void Start()
    {
        ActivateObject(StoreEnforcer, "Lets do some upgrades!", 28);
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    #region UTILITY METHODS

    /// <summary>
    /// Activates the pointer and types the caption into only its first child TextMesh whose text is
    /// empty; if every label already has text, none is changed.
    /// </summary>
    void ActivateObject(Transform objectToActivate, string str, int width)
    {
        objectToActivate.gameObject.SetActive(true);
        TextMesh[] tms = objectToActivate.GetComponentsInChildren<TextMesh>();
        foreach (TextMesh tm in tms)
        {
            if (tm.text.Equals(string.Empty))
            {
                SetText(tm, str, width);
                break;
            }
        }
    }

    void SetText(TextMesh text, string str, int width)
    {
        // Width goes only to ResolveTextSize; the animation runs at its default speed of 28
        // characters per second.
        StartCoroutine(AnimateText(text, Constants.ResolveTextSize(str, width)));
    }

    IEnumerator AnimateText(TextMesh text, string str, int speed = 28)
    {
        // Shows one more character every 1/speed seconds, so at speed 28 a 28-character string is
        // fully shown after about one second.
        for (int i = 1; i <= str.Length; i++)
        {
            text.text = str.Substring(0, i);
            yield return new WaitForSeconds(1f / speed);
        }
    }
    #endregion
}
