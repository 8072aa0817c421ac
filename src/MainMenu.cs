/*
 * Runs the main menu scene as a small state machine keyed on currentView. Buttons call the
 * On...Pressed handlers, which switch the view and slide panels in or out through
 * AnimateTweenUsingPositionArray.MoveToPostion. This file pairs position 0 with bringing a panel
 * in and position 1 with sending it away. Start restores the saved settings and picks one of three
 * entry layouts from the Constants flags. Update redraws the energy and health bars and sends
 * Escape or P to the topmost popup or to OnBackButtonPressed. Playing goes START → START2 →
 * LEVELSMAIN, then a server mission-start check, an energy animation and a delayed scene load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Public fields are assigned in the Unity inspector. Several private On...Pressed handlers have no
/// caller inside this class, so they must be reached from elsewhere by name.
/// </summary>
public class MainMenu : MonoBehaviour {

    /// <summary>
    /// The values that currentView takes. OnBackButtonPressed has one branch for every value, and
    /// each branch sets the view it returns to.
    /// </summary>
    public enum View { OPTIONS, START, START2, LEVELSMAIN, LEVELSSERIAL, UPGRADE, STOREMAIN, StoreCategory }

    /// <summary>
    /// OnRandomHuntPressed and the OnSerialHuntPressed handlers set this. RANDOM goes with
    /// Selected_Level = -1, which loadGameplayScene sends to the contracts scene.
    /// </summary>
    public enum LevelType { SERIAL, RANDOM, SPECIAL }

    public GameObject StorePrefab;

    public GameObject SigIn_Btn;

    public GameObject LevelSelectScreen;

    /// <summary>
    /// The bottom bar of the first menu screen. It returns to position 0 whenever the view goes
    /// back to START.
    /// </summary>
    public AnimateTweenUsingPositionArray MainMenuBottomBar;
    public AnimateTweenUsingPositionArray StoreCategoryBottom;

    public Transform environmentCamera;

    public Animator anim;

    #region Animations

    /// <summary>
    /// Each tween below moves one panel between indexed target positions. The optional last
    /// argument is a callback that runs when the move finishes.
    /// </summary>
    public AnimateTweenUsingPositionArray BackButton;
    public AnimateTweenUsingPositionArray OptionsMenu;
    public AnimateTweenUsingPositionArray BG;
    public AnimateTweenUsingPositionArray Main2;
    public AnimateTweenUsingPositionArray Energy;
    public AnimateTweenUsingPositionArray Health;
    public AnimateTweenUsingPositionArray Leaderboard;
    public AnimateTweenUsingPositionArray LevelsMain;
    public AnimateTweenUsingPositionArray RateUs;
    public AnimateTweenUsingPositionArray LevelUp;
    public AnimateTweenUsingPositionArray StoreTitle;
    public AnimateTweenUsingPositionArray OffersButtons;
    public AnimateTweenUsingPositionArray GunsModel;
    public AnimateTweenUsingPositionArray CategoryUpgradeSection;

    public AnimateTweenUsingPositionArray MachineBottomBar;
    public AnimateTweenUsingPositionArray RifleBottomBar;
    public AnimateTweenUsingPositionArray SpecialBottomBar;

    public AnimateTweenUsingPositionArray UpgradeSectionBottomBar;
    public AnimateTweenUsingPositionArray UpgradeSectionUpgradePanel;
    public AnimateTweenUsingPositionArray UpgradeSectionTimer;
    public AnimateTweenUsingPositionArray UpgradeSectionButtons;

    public AnimateTweenUsingPositionArray ButtonsCategorySection;

    public AnimateTweenUsingPositionArray IAPScreen;
    public AnimateTweenUsingPositionArray SniperAlertText;
    public AnimateTweenUsingPositionArray ConnectingScreen;
    /// <summary>
    /// Shows a server error message with a retry action. LoadGameAfterAllChecks and the refill
    /// handlers pass in a retry that repeats the whole request.
    /// </summary>
    public ErrorScreenHandler errorScreen;
    public TextMesh connectingScreenTxt;

    #endregion

    #region NormalUI

    public TextMesh coinCurrency;
    public TextMesh cashCurrency;
    
    public TextMesh levelNumber;

    public Transform levelBar;

    public TextMesh levelUpScreenVal;
    public TextMesh levelUpScreenReward;

    public TextMesh soundLabel;
    public TextMesh musicLabel;
    public TextMesh notificationLabel;
    public TextMesh energyTime;
    public TextMesh healthTime;

    /// <summary>
    /// Update activates bar i only when i + 1 &lt;= EnergyManager.EnergyValue. For example, an
    /// EnergyValue of 3 lights bars 0, 1 and 2 and hides the rest.
    /// </summary>
    public GameObject[] energyBars;
    /// <summary>
    /// Compared against HealthPercentage * 10, so ten bars cover the full range. At 0.45 the
    /// product is 4.5, which lights bars 0 to 3.
    /// </summary>
    public GameObject[] healthBars;

    public GameObject SwapOutBtn;

    public GameObject sparks;
    /// <summary>
    /// All emitters are switched on or off together by enableFire and disableFire as the START
    /// screen comes and goes.
    /// </summary>
    public ParticleEmitter[] fire;

    public AnimateTweenUsingPositionArray tutorialFlow1;
    public AnimateTweenUsingPositionArray tutorialFlow2;
    public AnimateTweenUsingPositionArray tutorialFlow4;
    public AnimateTweenUsingPositionArray tutorialFlow5;

    #endregion

    public LevelType selectedLevelType = LevelType.SERIAL;

    /// <summary>
    /// These popup flags set the priority order in which Update closes popups on Escape or P:
    /// energy, then health, then leaderboard, then IAP.
    /// </summary>
    private bool isEnergyView = false;
    private bool isHealthView = false;
    private bool isLeaderboardView = false;
    public bool isIAPView = false;

    public AudioSource energyRefillSound;
    public AudioSource energyConsumedSound;
    public AudioSource levelUpSound;

    public TextMesh position;
    public TextMesh killCount;

    /// <summary>
    /// Each LoadLeaderboard call resets this to 0, and its server callback then overwrites it.
    /// </summary>
    private int leaderboardStatus = 0;

    private LevelData data;

    /// <summary>
    /// Every static event starts with an empty delegate, so raising it with no subscribers does not
    /// throw a NullReferenceException.
    /// </summary>
    static public event Action OnPlayPressed = delegate { };
    
    static public event Action OnLevel1Pressed = delegate { };

    static public event Action OnUpgradePressedEvent = delegate { };

	static public event Action OnBackPressed = delegate { };

	static public event Action OnBackButtonRevoke = delegate { };

    /// <summary>
    /// Start sets this from Constants.FromNextOrMenu. OnPlayButtonPressed forces it to true before
    /// it runs the tutorial check.
    /// </summary>
    static public bool IsTutorialAllowed = false;

    /// <summary>
    /// While true, Update ignores Escape and P, and OnBackButtonPressed returns early. ItemSelected
    /// holds it for 0.9 s, and the rate-us and level-up screens set it as well.
    /// </summary>
    private bool ignoreInput = false;
    /// <summary>
    /// While true, Update also ignores Escape and P.
    /// </summary>
    private bool isOnConnectingScreen = false;

    public WorkshopTouchHandler workshopTouchHandler;
    public EnergyBar mEnergyBar;
    public ItemUpgradePanel UpgradePanel;

    /// <summary>
    /// True only when the leaderboard button opened the connecting screen. The LoadLeaderboard
    /// callback then knows to close it.
    /// </summary>
    private bool isShowingConnectingForLeaderboard = false;

    public float cameraRotSpeed = 10f;

    /// <summary>
    /// True from AllChecksSuccessfullLoadGameplay until loadGameplayScene runs nine seconds later.
    /// During that window the LEVELSMAIN play press does nothing, which stops a second mission
    /// start.
    /// </summary>
    private bool loadingEnergy = false;

    /// <summary>
    /// Set by ReduceEnergyWithAnim so that EnergyBarUpdater does not overwrite the bar while its
    /// drain animation is playing.
    /// </summary>
    private bool IsAnimatingBar = false;

    private TopBarComponentsAnim topBarAnim;

    /// <summary>
    /// LoadingAnim reads this on every step, so a message passed to ShowConnectingScreen appears by
    /// the next dot change.
    /// </summary>
    private string messageToShowOnConnectionScreen = "Connecting";

    public MainMenu.View currentView = View.START;

    public void SetIgnoreInput(bool ignore)
    {
        ignoreInput = ignore;
    }

    /// <summary>
    /// The local Y angle that the workshop object is tweened back to when leaving the StoreCategory
    /// view.
    /// </summary>
    float workshopObjectBaseRotation = -33.60001f;

    /// <summary>
    /// The tutorial-entry branch returns early. It skips the scene assignment, the XP bar, the
    /// login retry, the level-up check, the leaderboard load and the kill count.
    /// </summary>
    void Start()
    {
        OptionsMenu.enabled = true;

        topBarAnim = FindObjectOfType<TopBarComponentsAnim>();

        // The music source on EnergyManager is started only when it is not already playing, so
        // music that is already running is not restarted.
        AudioSource source = FindObjectOfType<EnergyManager>().GetComponent<AudioSource>();
        if (PreferenceManager.getMusicStatus() && !source.audio.isPlaying)
            source.Play();
        reloadCash();
        EnvironmentManager environmentManager = GameObject.FindGameObjectWithTag(Constants.T_ENV_LOCATOR).GetComponent<EnvironmentManager>();
        environmentManager.SetEnvironmentActive(false);
        if (Constants.FromNextOrMenu)
            IsTutorialAllowed = true;
        else
            IsTutorialAllowed = false;

        AudioListener.volume = 1;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:LoadingStart:LoadingEnd:MainMenuScreen");
        
		Constants.reset();
        
		data = Methods.loadAndGetLevelData(1, 1);

        // Both coroutines loop forever and run for as long as this component exists.
        StartCoroutine(LoadingAnim());
        StartCoroutine(EnergyBarUpdater());

        // The saved sound and music settings are copied into the Methods flags and into the option
        // labels, so the toggle handlers begin from matching state.
        if (PreferenceManager.getSoundStatus())
        {
            soundLabel.text = "Sounds / On";
            Methods.isSoundEnabled = true;
        }
        else
        {
            soundLabel.text = "Sounds / Off";
            Methods.isSoundEnabled = false;
        }

        if (PreferenceManager.getMusicStatus())
        {
            musicLabel.text = "Music / On";
            Methods.isMusicEnabled = true;
            Methods.playMusic(BG.GetComponent<AudioSource>());
        }
        else
        {
            musicLabel.text = "Music / Off";
            Methods.isMusicEnabled = false;
        }

        if (PreferenceManager.getNotificationStatus())
        {
            notificationLabel.text = "Notification / On";
        }
        else
        {
            notificationLabel.text = "Notification / Off";
        }

        // Returning from gameplay brings up the START2 layout directly. Unlike
        // OnPlayButtonPressed, it raises no OnPlayPressed and runs no tutorial check. The workshop
        // camera is placed straight at element 0 of its position and rotation arrays rather than
        // tweened.
        if (Constants.isComingFromGameplay)
        {
            // Delayed by 0.2 s, so ShowRateUs runs after Start has finished.
            Invoke("ShowRateUs", 0.2f);
            // actually has to show the same things that the main menu is supposed to show on first load
            Constants.isComingFromGameplay = false;
            currentView = View.START2;
            MainMenuBottomBar.MoveToPostion(1, false, 0);
            BackButton.MoveToPostion(0, false, 1);
            Main2.MoveToPostion(0, false, 0.25f);
            GunsModel.MoveToPostion(0, false, 0.5f);
            CategoryUpgradeSection.MoveToPostion(0, false, 0.7f);
            workshopTouchHandler.enableTouchHandler();
            var workshopCamera = GameObject.FindObjectOfType<AnimateTweenUsingPositionRotationArray>();
            workshopCamera.transform.localPosition = workshopCamera.positionTarget[0];
            workshopCamera.transform.localRotation = Quaternion.Euler(workshopCamera.rotationTarget[0]);
            var doorHook = GameObject.FindObjectOfType<MenuDoorOpenPlayButtonHook>();
            if (doorHook != null) doorHook.ForceSetHasPlayed();
            MenuTankTrackScript.ShakeEnabled = true;
        }
        else if (Constants.isComingFromTutorial)
        {
            Main2.MoveToPostion(0, false, 0);
            GunsModel.MoveToPostion(0, false, 0);
            CategoryUpgradeSection.MoveToPostion(0, false, 0);
            tutorialFlow1.gameObject.SetActive(true);
            tutorialFlow1.MoveToPostion(0, false, 0);
            // The environment camera is turned off only once BG has finished its move to position
            // 0.
            BG.MoveToPostion(0, false, 0, () =>
            {
                environmentCamera.gameObject.SetActive(false);
            });
            BackButton.MoveToPostion(0, false, 1);
            reloadCash();
            return;
        }
        else
        {
            // The normal first load. Fire emitters start only after the bottom bar has finished
            // moving in.
            MainMenuBottomBar.MoveToPostion(0, false, 0, () =>
            {
                enableFire();
            }
);
        }
        Constants.Current_Scene = Constants.Android_Scene.MENU;

        // getXP_LEVEL returns the level and fills val and max by reference. The cast to float
        // avoids integer division: val 30 and max 120 give a bar scale of 0.25 rather than 0.
        int val = 1, max = 1;
        int level = PreferenceManager.getXP_LEVEL(ref val, ref max);
        levelNumber.text = level.ToString();
        levelBar.localScale = new Vector3((float)val / max, 1, 1);

        reloadCash();

        // A player who logged in before is authenticated again without pressing the login button.
        // OnAuthCB handles the result.
        if (PreferenceManager.HasLogIn)
        {
            Social.localUser.Authenticate(OnAuthCB);
        }

        StartCoroutine(ShowLevelUpAfterWait(level));

        LoadLeaderboard();

        killCount.text = Constants.CachedServerData_GangBO.killPoints.ToString();
    }

    /// <summary>
    /// This does nothing until latestLevel is above 6. After that, each call increments
    /// RateUsCounter. The popup shows only while the player has not rated and the counter is a
    /// multiple of 3 at check time, so one call in three (counter 3, 6, 9, …) shows it. Input stays
    /// ignored while the popup is up.
    /// </summary>
    void ShowRateUs()
    {
        if (PreferenceManager.latestLevel > 6)
        {
            if (!PreferenceManager.HasRatedUs && PreferenceManager.RateUsCounter % 3 == 0)
            {
                RateUs.MoveToPostion(0, false, 0);
                SetIgnoreInput(true);
            }
            PreferenceManager.RateUsCounter++;
        }
    }
    /// <summary>
    /// The ShouldShowLevelUp flag is cleared before the screen is shown, so the level-up screen
    /// appears once for each time the flag is set.
    /// </summary>
    IEnumerator ShowLevelUpAfterWait(int lvlNum)
    {
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        if (Constants.ShouldShowLevelUp)
        {
            Constants.ShouldShowLevelUp = false;
            ShowLevelUpScreen(lvlNum);
        }
    }

    /// <summary>
    /// On success, the callback fills the top bar and the leaderboard view. Either way it records
    /// the outcome in leaderboardStatus for OnLeaderboardPressed.
    /// </summary>
    void LoadLeaderboard()
    {
        leaderboardStatus = 0;
        ServerCallHandler.LoadLeaderboard(this, 3, (code, message, leaderBoard, news) =>
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        ServerCallHandler.PrintMessageInLog("Leaderboard Success: " + message);
                        leaderboardStatus = 1;
                        LoadValuesFromLeaderboard(leaderBoard, news);
                        break;
                    default:
                        ServerCallHandler.PrintMessageInLog("Network error: " + message);
                        leaderboardStatus = -1;
                        break;
                }
                // The connecting screen is hidden only if the leaderboard button opened
                // it, on success and on failure alike.
                if (isShowingConnectingForLeaderboard)
                {
                    isShowingConnectingForLeaderboard = false;
                    HideConnectingScreen();
                }
            }
        );
    }

    public void LoadValuesFromLeaderboard(LeaderBoard board, List<LeaderBoardNewsBo> news)
    {
        SetupTopBarLeaderboardPosition(board);
        Leaderboard.GetComponent<LeaderboardViewHandler>().SetupLeaderboard(board, board.MonthlyRemainingSeconds, board.MonthlyRewardLeaderBoard, 3, news);
    }

    /// <summary>
    /// board.count is compared against cutoffs from the strictest upward, and the first cutoff it
    /// reaches wins. For example, count 500 with Top1Percent 1000 and Top5Percent 400 gives "TOP
    /// 5%". A count of 0 or less always shows "TOP 100%".
    /// </summary>
    public void SetupTopBarLeaderboardPosition(LeaderBoard board)
    {
        if (board.count > 0)
        {
            if (board.count >= board.Top1Percent)
            {
                position.text = "TOP\n1%";
            }
            else if (board.count >= board.Top5Percent)
            {
                position.text = "TOP\n5%";
            }
            else if (board.count >= board.Top20Percent)
            {
                position.text = "TOP\n20%";
            }
            else if (board.count >= board.Top50Percent)
            {
                position.text = "TOP\n50%";
            }
            else
            {
                position.text = "TOP\n100%";
            }
        }
        else
        {
            position.text = "TOP\n100%";
        }
    }

    /// <summary>
    /// Locks input for 0.9 s using Invoke. If it is called again while an earlier Invoke is still
    /// pending, the earlier one fires first and unlocks input ahead of the second 0.9 s.
    /// </summary>
    public void ItemSelected()
    {
        ignoreInput = true;
        Invoke("SelectionAnimationEnded", 0.9f);
    }

    void SelectionAnimationEnded()
    {
        ignoreInput = false;
    }

    /// <summary>
    /// Refreshes the energy bar from EnergyManager once a second, except while
    /// ReduceEnergyWithAnim's animation owns the bar.
    /// </summary>
    IEnumerator EnergyBarUpdater()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (!IsAnimatingBar)
                mEnergyBar.updateBar(EnergyManager.EnergyValue);
        }
    }

    /// <summary>
    /// Cycles the connecting text through one, two and three dots, one second each. If the text
    /// mesh is missing, it waits a single frame instead of writing.
    /// </summary>
    IEnumerator LoadingAnim()
    {
        while (true)
        {
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + ".";
                yield return new WaitForSeconds(1);
            }
            else
            {
                yield return null;
            }
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "..";
                yield return new WaitForSeconds(1);
            }
            else
            {
                yield return null;
            }
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "...";
                yield return new WaitForSeconds(1);
            }
            else
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Only changes the message and the screen's position. LoadingAnim is already running from
    /// Start and animates the text.
    /// </summary>
    public void ShowConnectingScreen(string message)
    {
        messageToShowOnConnectionScreen = message;
        ConnectingScreen.MoveToPostion(0);
        isOnConnectingScreen = true;
    }

    /// <summary>
    /// Clears isOnConnectingScreen so Escape and P work again.
    /// </summary>
    public void HideConnectingScreen()
    {
        ConnectingScreen.MoveToPostion(1);
        isOnConnectingScreen = false;
    }

    void enableFire()
    {
        for (int i = 0; i < fire.Length; i++)
        {
            fire[i].emit = true;
        }
    }
    void disableFire()
    {
        for (int i = 0; i < fire.Length; i++)
        {
            fire[i].emit = false;
        }
    }


    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static InAppHandler events from
    /// holding this object after it is disabled or destroyed.
    /// </summary>
    void OnEnable()
    {
        InAppHandler.AdStatusRecieved += AdStatus;
        InAppHandler.CashPurchased += updateCash;
    }

    void OnDisable()
    {
        InAppHandler.AdStatusRecieved -= AdStatus;
        InAppHandler.CashPurchased -= updateCash;
    }

    void Update()
    {
        // Transform.Rotate takes degrees, so the default speed of 10 turns the environment camera
        // 10 degrees per second around Y.
        environmentCamera.Rotate(0, cameraRotSpeed * Time.deltaTime, 0);

        // Tests for exactly 1, so only a completely full energy bar shows the "full" text.
        if (EnergyManager.EnergyPercentage == 1)
        {
            energyTime.text = "is currently full";
        }
        else
        {
            // Seconds become whole minutes rounded down, plus one. For example, 125 s gives 2 + 1
            // = 3 minutes, and 30 s gives 0 + 1 = 1 minute.
            energyTime.text = "will increase in " + ((int)(EnergyManager.TimeTillNextEnergy / 60) + 1) + " minutes";
        }

        for (int i = 0; i < energyBars.Length; i++)
        {
            if(i + 1 <= EnergyManager.EnergyValue)
                energyBars[i].SetActive(true);
            else
                energyBars[i].SetActive(false);
        }

        for (int i = 0; i < healthBars.Length; i++)
        {
            if (i + 1 <= HealthManager.HealthPercentage * 10)
                healthBars[i].SetActive(true);
            else
                healthBars[i].SetActive(false);
        }

        // Escape or P closes only the first open popup, in the priority order of the flags. When
        // no popup is open, it acts as the back button.
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.P))
        {
            if (isOnConnectingScreen || ignoreInput)
            {
                return;
            }
            Debug.Log("isIAp==" + isIAPView);
            if (isEnergyView)
            {
                isEnergyView = false;
                OnEnergyRefillCanceled();
            }
            else if (isHealthView)
            {
                isHealthView = false;
                OnHealthRefillCanceled();
            }
            else if (isLeaderboardView)
            {
                isLeaderboardView = false;
                OnLeaderboardBack();
            }
            else if (isIAPView)
            {
                isIAPView = false;
                IAPScreen.MoveToPostion(1, false, 0);
            }
            else
            {
                OnBackButtonPressed();
            }
        }
    }

    /// <summary>
    /// Called after anything that changes coins or cash, such as purchases, refills and returning
    /// from upgrades.
    /// </summary>
    public void reloadCash()
    {
        coinCurrency.text = "" + Constants.getPlayerCoins();
        cashCurrency.text = "" + Constants.getPlayerCash();
    }

    /// <summary>
    /// Only a true status changes the preference. A false status leaves AdsRemoved as it is.
    /// </summary>
    void AdStatus(bool status)
    {
        print("Ad Status = " + status);

        if (status == true)
            PreferenceManager.AdsRemoved = true;
    }

    void updateCash(int c)
    {
        print("Coins bought" + c);
        reloadCash();
    }
    /// <summary>
    /// Hides the main panels and stops the fire, but leaves currentView unchanged.
    /// </summary>
    public void OnStoreButtonPressed()
    {
        SniperAlertText.MoveToPostion(1, false, 0);
        disableFire();
        Main2.MoveToPostion(1);
        GunsModel.MoveToPostion(1);
        CategoryUpgradeSection.MoveToPostion(1);
    }

    /// <summary>
    /// The store tab opened depends on tutorial progress: OnDamage after the post-play tutorial is
    /// done, otherwise OnStability. The UPGRADE view is left only through backFromUpgradeMenu.
    /// </summary>
    void OnUpgradePressed()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TankArea:Upgrades");
        Constants.Current_Scene = Constants.Android_Scene.STORE;
        currentView = View.UPGRADE;
        disableFire();
        Main2.MoveToPostion(1);
        CategoryUpgradeSection.MoveToPostion(1);
        UpgradeSectionBottomBar.MoveToPostion(0);
        UpgradeSectionUpgradePanel.MoveToPostion(0, false, 0.5f);
        UpgradeSectionTimer.MoveToPostion(0, false, 0.5f);
        UpgradeSectionButtons.MoveToPostion(0, false, 0.5f);
        if (Tank3DMenuTutorialManager.IsPostPlayTutorialDone())
            StorePrefab.GetComponent<NewStoreScript>().OnDamage(true);
        else
            StorePrefab.GetComponent<NewStoreScript>().OnStability(true);

        OnUpgradePressedEvent();
    }

    /// <summary>
    /// On success, this marks the player as logged in so Start authenticates automatically next
    /// time. It also loads achievements and hides the sign-in button. On failure, only a log line
    /// is written.
    /// </summary>
    public void OnLoginPressed()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Log In successfull with google play games");
                PreferenceManager.HasLogIn = true;
                Social.LoadAchievements(OnLoadAC);
                SigIn_Btn.SetActive(false);
            }
            else
            {
                Debug.Log("Failed to sign in with Google Play Games.");
            }
        });
    }

    public void OnAchievementsPressed()
    {
        PlayServicesManager.ShowAchievement();
    }

    /// <summary>
    /// The same success path as OnLoginPressed, used for the automatic authentication in Start.
    /// </summary>
    void OnAuthCB(bool result)
    {
        Debug.Log("GPGUI: Got Login Response: " + result);
        if (result)
        {
            PreferenceManager.HasLogIn = true;
            Social.LoadAchievements(OnLoadAC);
            SigIn_Btn.SetActive(false);
        }
    }

    public void OnLoadAC(UnityEngine.SocialPlatforms.IAchievement[] achievements)
    {
        Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
    }


    /// <summary>
    /// Waits a random 5 to 10 s between triggers. A roll above 70 on 0–100 gives GroundIdle1 about
    /// 30% of the time, and GroundIdle2 the rest of the time.
    /// </summary>
    IEnumerator idle()
    {
        while (true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 10f));
            if (UnityEngine.Random.Range(0f, 100f) > 70)
            {
                anim.SetTrigger("GroundIdle1");
            }
            else
            {
                anim.SetTrigger("GroundIdle2");
            }
        }
    }

    //************* Main2 Items
    void OnMoreGamePressed()
    {
    }

    /// <summary>
    /// Each press moves one step forward: START opens the workshop (START2). START2 opens the
    /// mission screen (LEVELSMAIN), or jumps straight to level 1 when the before-play tutorial asks
    /// for it. LEVELSMAIN starts the mission. Every press first locks input for 0.9 s through
    /// ItemSelected.
    /// </summary>
    public void OnPlayButtonPressed()
    {
        ItemSelected();
        if (currentView == View.START)
        {
            if (!PreferenceManager.getGameTutorialShowin())
            {
            }
            Constants.LevelSwitchFromMenu = true;
            MenuTankTrackScript.ShakeEnabled = true;
            OnPlayPressed();
            IsTutorialAllowed = true;
            FindObjectOfType<Tank3DMenuTutorialManager>().RunTutorialAfterCheck();
            currentView = View.START2;
            MainMenuBottomBar.MoveToPostion(1, false, 0);
            BackButton.MoveToPostion(0, false, 1);
            Main2.MoveToPostion(0, false, 0.25f);
            GunsModel.MoveToPostion(0, false, 0.5f);
            CategoryUpgradeSection.MoveToPostion(0, false, 0.7f);
            workshopTouchHandler.enableTouchHandler();
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu");
            SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea");
            return;
        }
        else if (currentView == View.LEVELSMAIN)
        {

            // Once loading has begun, further presses are ignored until the scene changes.
            if (loadingEnergy)
                return;
            // END TUTORIAL
            if (Constants.isComingFromTutorial)
            {
                Constants.isComingFromTutorial = false;
                PreferenceManager.setGameTutorialShown();
                PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID");

            }
            // The local energy check here is repeated on the server by LoadGameAfterAllChecks,
            // which can still answer NotEnoughEnergy.
            if (EnergyManager.HasEnoughEnergyToPlay())
            {
                Debug.Log("Current Gun" + PreferenceManager.getSelectedGun());
                LoadGameAfterAllChecks();
            }
            else
            {
                OnEnergyPressed();
            }
        }
        else if (currentView == View.START2)
        {
            OnPlayPressed();
            // This is a one-shot flag: it is cleared before level 1 is chosen and launched, so
            // only this press skips the mission screen.
            if (Tank3DBeforePlayTutorial.GoToGameplay)
            {
                Tank3DBeforePlayTutorial.GoToGameplay = false;
                Constants.Selected_Level = 1;
                FindObjectOfType<LevelButtonController>().DelayWalk();
                OnLevel1Pressed();
                LoadGameAfterAllChecks();
                CategoryUpgradeSection.MoveToPostion(1, false, 0);
            }
            else
            {
                currentView = View.LEVELSMAIN;
                Main2.MoveToPostion(1, false, 0);
                LevelsMain.MoveToPostion(0, false, 0.5f);
                CategoryUpgradeSection.MoveToPostion(1, false, 0);
                BG.MoveToPostion(1, false, 0.25f);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:Battle");
                SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:Battle:MissionScreen");
            }
        }
    }

    /// <summary>
    /// Success starts the load sequence. NotEnoughEnergy opens the energy popup. Any other code
    /// shows the error screen, whose retry calls this method again with the same arguments.
    /// </summary>
    void LoadGameAfterAllChecks()
    {
        ServerCallHandler.SyncMissionStart(this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3f, 1, Constants.Selected_Level, (code, msg) =>
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        AllChecksSuccessfullLoadGameplay();
                        break;
                    case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
                        OnEnergyPressed();
                        break;
                    default:
                        errorScreen.ShowErrorScreen(msg, () =>
                            {
                                LoadGameAfterAllChecks();
                            });
                        break;
                }
            }
        );
    }
    /// <summary>
    /// Plays the energy sound, animates the loss of one energy bar, and schedules loadGameplayScene
    /// 9 s later. Main panels slide out during the wait, and the workshop camera returns to its
    /// first target.
    /// </summary>
    void AllChecksSuccessfullLoadGameplay()
    {
        Methods.playSound(energyConsumedSound);

        ReduceEnergyWithAnim();
        Invoke("loadGameplayScene", 9.0f);
        loadingEnergy = true;
        Main2.MoveToPostion(1);
        LevelsMain.MoveToPostion(1);
        BG.MoveToPostion(1);

        FindObjectOfType<Tank3DSoundManager>().Play(Tank3DSoundManager.Sound.Garage);
        workshopTouchHandler.workShopCam.GetComponent<AnimateTweenUsingPositionRotationArray>().MoveToPostion(0, false, 0f, () =>
        {
            GameObject go = GameObject.Find("PlayerTank");
        });
    }

    /// <summary>
    /// Energy is not deducted yet, because UseEnergy runs only in loadGameplayScene. So index
    /// EnergyValue - 1 is the highest lit bar here and again in MakeEnergyBarDisappear one second
    /// later. For example, at EnergyValue 3 both methods use energyBars[2].
    /// </summary>
    void ReduceEnergyWithAnim()
    {
        IsAnimatingBar = true;
        mEnergyBar.updateBar(EnergyManager.EnergyValue - 1);
        var go = energyBars[(int)EnergyManager.EnergyValue - 1].transform.GetChild(0).gameObject;
        go.SetActive(true);
        sparks.SetActive(true);
        Invoke("MakeEnergyBarDisappear", 1f);
    }

    /// <summary>
    /// Shrinks the same bar that ReduceEnergyWithAnim lit, down to zero size over one second.
    /// </summary>
    void MakeEnergyBarDisappear()
    {
        sparks.SetActive(false);
        iTween.ScaleTo(energyBars[(int)EnergyManager.EnergyValue - 1], new Vector3(0f, 0f, 1f), 1f);
    }

    /// <summary>
    /// Deducts the energy here, nine seconds after the server accepted the mission start. It then
    /// sets SwitchScreenScript.Target before loading the intermediate LoadingScene. A negative
    /// Selected_Level, which OnRandomHuntPressed sets to -1, picks the contracts scene.
    /// </summary>
    void loadGameplayScene()
    {
        EnergyManager.UseEnergy();
		loadingEnergy = false;
        if (Constants.Selected_Level < 0)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Contract" + PreferenceManager.getRandomLevelNumber().ToString());
            SwitchScreenScript.Target = "DragonSceneContracts";
        }
        else
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Level" + Constants.Selected_Level.ToString());
            SwitchScreenScript.Target = "DragonScene" + Constants.Selected_Level;
            // Serial levels load as "LevelScene" plus Selected_Level; a random hunt keeps the contracts scene.
            SwitchScreenScript.Target = "LevelScene" + Constants.Selected_Level;
        }
        Constants.Bullet_Fired = 0;
        Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Switches to OPTIONS. The environment camera is turned off once BG arrives, and
    /// OnBackButtonPressed turns it back on.
    /// </summary>
    void OnOptionsPressed()
    {
        ItemSelected();
        currentView = View.OPTIONS;
        disableFire();
        MainMenuBottomBar.MoveToPostion(1);
        BackButton.MoveToPostion(0, false, 1);
        OptionsMenu.MoveToPostion(0, false, 0.5f);
        BG.MoveToPostion(0, false, 0.25f, () =>
            {
                environmentCamera.gameObject.SetActive(false);
            });
    }

    void OnOffersPressed()
    {
        ItemSelected();
        OnAdCoinsPressed();
    }

    /// <summary>
    /// Sets the shared analytics flow string and marks the IAP view as open so Escape can close it.
    /// Once the screen has arrived, it uses SendMessage to call onGetCoins by name on the IAP
    /// screen's GameObject.
    /// </summary>
    void OnAdCoinsPressed()
    {
        Constants.IAPEventFlowString = "IAPScreen";
        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);

        isIAPView = true;
        IAPScreen.MoveToPostion(0, false, 0, () =>
            {
                IAPScreen.SendMessage("onGetCoins");
            });
    }

    /// <summary>
    /// The same as OnAdCoinsPressed, except that onGetCash is the method called after the screen
    /// arrives.
    /// </summary>
    void OnAdCashPressed()
    {
        Constants.IAPEventFlowString = "IAPScreen";
        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);

        isIAPView = true;
        IAPScreen.MoveToPostion(0, false, 0, () =>
            {
                IAPScreen.SendMessage("onGetCash");
            });
    }

    /// <summary>
    /// Opens the IAP screen without choosing a tab.
    /// </summary>
    void OnInApPressed()
    {
        Constants.IAPEventFlowString = "IAPScreen";
        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);

        isIAPView = true;
        IAPScreen.MoveToPostion(0, false, 0, () =>
            {

            });
    }

    void OnStarterPressed()
    {
    }

    //************ Options

    public void OnBackButtonPressed()
    {
        // Both guards come before any view change. ignoreInput is checked here as well as in
        // Update because buttons can call this method directly.
        if (!Constants.IsBackAllowed)
        {
            return;
        }
        if (ignoreInput)
        {
            return;
        }
        // On the first screen, back quits the application.
        if (currentView == View.START)
        {
            Application.Quit();
            return;
        }
        else if (currentView == View.OPTIONS)
        {
            Debug.LogError("Back from options");
            PlayComponentsAnim ob = GetComponentInChildren<PlayComponentsAnim>();
            if (ob != null)
            {
                ob.buttonUpAnim();
            }
            ItemSelected();
            currentView = View.START;
            MainMenuBottomBar.MoveToPostion(0, false, 0.5f, () =>
                {
                    enableFire();
                });
            BackButton.MoveToPostion(1);
            OptionsMenu.MoveToPostion(1);
            BG.MoveToPostion(1, false, 0.125f);
            environmentCamera.gameObject.SetActive(true);
        }
        else if (currentView == View.START2)
        {
            PlayComponentsAnim ob = GetComponentInChildren<PlayComponentsAnim>();
            if (ob != null)
            {
                ob.buttonUpAnim();
            }
            currentView = View.START;
            MainMenuBottomBar.MoveToPostion(0, false, 0.5f);
            BackButton.MoveToPostion(1);
            Main2.MoveToPostion(1);
            CategoryUpgradeSection.MoveToPostion(1);
        }
        else if (currentView == View.LEVELSMAIN)
        {
            currentView = View.START2;
            BG.MoveToPostion(1, false, 0.125f);
            Main2.MoveToPostion(0);
            LevelsMain.MoveToPostion(1);
            CategoryUpgradeSection.MoveToPostion(0);
        }
        else if (currentView == View.LEVELSSERIAL)
        {
            currentView = View.START;
            MainMenuBottomBar.MoveToPostion(0, false, 0.5f, () =>
                {
                    enableFire();
                });
            BackButton.MoveToPostion(1);
            BG.MoveToPostion(1, false, 0.125f);
            environmentCamera.gameObject.SetActive(true);
            LevelsMain.MoveToPostion(1);
        }
        else if (currentView == View.UPGRADE)
        {
            UpgradePanel.SendItemsUpgradeRequest(backFromUpgradeMenu);
        }
        else if (currentView == View.STOREMAIN)
        {
            currentView = View.START2;
            StoreCategoryBottom.MoveToPostion(1);
            StoreTitle.MoveToPostion(1);
            OffersButtons.MoveToPostion(1);
            Main2.MoveToPostion(0, false, 0.5f, () =>
                {
                    enableFire();
                });

            var newStoreScript = StorePrefab.GetComponent<NewStoreScript>();
            newStoreScript.ChangeGun(PreferenceManager.getSelectedGun());
            CategoryUpgradeSection.MoveToPostion(0, false, 0.6f);

            // During the tutorial, leaving the store also moves the tutorial on from step 4 to
            // step 5.
            if (Constants.isComingFromTutorial)
            {
                tutorialFlow4.MoveToPostion(1, true, 0.5f);
                tutorialFlow5.gameObject.SetActive(true);
                tutorialFlow5.MoveToPostion(0, false, 0.9f);
            }
            print("BackPressed From Sotre");
        }
        else if (currentView == View.StoreCategory)
        {
            currentView = View.START2;
            ButtonsCategorySection.MoveToPostion(1, false, 0.5f);
            RifleBottomBar.MoveToPostion(1);
            CategoryUpgradeSection.MoveToPostion(1);
            GunsModel.MoveToPostion(1);
            Main2.MoveToPostion(0, false, 0.5f, () =>
                {
                    enableFire();
                });

            var newStoreScript = StorePrefab.GetComponent<NewStoreScript>();
            newStoreScript.ChangeGun(PreferenceManager.getSelectedGun());
            CategoryUpgradeSection.MoveToPostion(0, false, 0.6f);

            workshopTouchHandler.GetComponent<Rigidbody>().isKinematic = true;
            workshopTouchHandler.enabled = false;
            LeanTween.rotateLocal(workshopTouchHandler.gameObject, new Vector3(0f, workshopObjectBaseRotation, 0f), 1f).setEase(LeanTweenType.easeOutSine);
        }
    }

    /// <summary>
    /// OnBackPressed is passed as Main2's completion callback, so its listeners run only after
    /// Main2 has arrived back. OnBackButtonRevoke fires right away.
    /// </summary>
    void backFromUpgradeMenu()
    {
        OnBackButtonRevoke();
        currentView = View.START2;
        UpgradeSectionBottomBar.MoveToPostion(1, false, 0);
        UpgradeSectionUpgradePanel.MoveToPostion(1, false, 0.5f);
        UpgradeSectionTimer.MoveToPostion(1, false, 0.5f);
        UpgradeSectionButtons.MoveToPostion(1, false, 0.5f);
        CategoryUpgradeSection.MoveToPostion(0, false, 0.7f);
        Main2.MoveToPostion(0, false, 0.7f, OnBackPressed);
        reloadCash();

        workshopTouchHandler.workShopCam.GetComponent<AnimateTweenUsingPositionRotationArray>().MoveToPostion(0);
    }

    /// <summary>
    /// Each toggle writes the preference and the Methods flag together, so they stay in step with
    /// what Start reads on the next load.
    /// </summary>
    void OnSoundsPressed()
    {
        if (PreferenceManager.getSoundStatus())
        {
            PreferenceManager.setSoundStatus(false);
            Methods.isSoundEnabled = false;
            soundLabel.text = "Sounds / Off";
        }
        else
        {
            PreferenceManager.setSoundStatus(true);
            Methods.isSoundEnabled = true;
            soundLabel.text = "Sounds / On";
        }
    }

    /// <summary>
    /// Acts on the same EnergyManager AudioSource that Start plays.
    /// </summary>
    void OnMusicPressed()
    {
        if (PreferenceManager.getMusicStatus())
        {

            PreferenceManager.setMusicStatus(false);
            Methods.isMusicEnabled = false;
            musicLabel.text = "Music / Off";

            Methods.stopMusic(FindObjectOfType<EnergyManager>().GetComponent<AudioSource>());
        }
        else
        {
            PreferenceManager.setMusicStatus(true);
            Methods.isMusicEnabled = true;
            musicLabel.text = "Music / On";
            Methods.playMusic(FindObjectOfType<EnergyManager>().GetComponent<AudioSource>());
        }
    }

    void OnNotificationPressed()
    {
        if (PreferenceManager.getNotificationStatus())
        {
            PreferenceManager.setNotificationStatus(false);
            notificationLabel.text = "Notification / Off";
        }
        else
        {
            PreferenceManager.setNotificationStatus(true);
            notificationLabel.text = "Notification / On";
        }
    }

    void OnRemoveAdsPressed()
    {
        InAppHandler.Purchase_AdRemoval();
    }

    void OnFBLikePressed()
    {
        Application.OpenURL("https://www.facebook.com/JalsaLor/");
    }

    void OnRestorePressed()
    {
        InAppHandler.RestorePurchases();
    }

    //******** Leaderboard
    void OnEnergyPressed()
    {
        ItemSelected();
        isEnergyView = true;
        Energy.MoveToPostion(0);
    }

    void OnHealthPressed()
    {
        ItemSelected();
        isHealthView = true;
        Health.MoveToPostion(0);
    }

    /// <summary>
    /// When leaderboardStatus is 1, the panel just opens, because the load callback has already
    /// filled it.
    /// </summary>
    void OnLeaderboardPressed()
    {

        ItemSelected();
        isLeaderboardView = true;
        Leaderboard.MoveToPostion(0);
        // leaderboardStatus is 0 while loading, 1 when loaded, and -1 when it failed. While
        // loading, the connecting screen stays up until LoadLeaderboard's answer hides it.
        // After a failure, the monthly tab is requested directly.
        if (leaderboardStatus == 0)
        {
            ShowConnectingScreen("Loading");
            isShowingConnectingForLeaderboard = true;
        }
        else if (leaderboardStatus < 0)
        {
            Leaderboard.GetComponent<LeaderboardViewHandler>().OnMonthlyPressed();
        }
    }

    //********* Energy Pop Up

    void OnEnergyRefillPressed()
    {
        if (Constants.getPlayerCoins() >= 10 && EnergyManager.EnergyPercentage < 1)
        {
            ServerCallHandler.BuyRefill(this, 2, (code, msg, itemID) =>
                {
                    switch (code)
                    {
                        case ServerConstants.ResponceStatusCodes.Success:
                            EnergyManager.FillEnergy();
                            Constants.decrementPlayerCoins(10);
                            reloadCash();
                            OnEnergyRefillCanceled();
                            Methods.playSound(energyRefillSound);
                            break;
                        default:
                            errorScreen.ShowErrorScreen(msg, () =>
                                {
                                    OnEnergyRefillPressed();
                                });
                            break;
                    }
                }
            );
        }
        else if (Constants.getPlayerCoins() < 10)
        {
            StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(true);
            OnEnergyRefillCanceled();
        }
    }

    /// <summary>
    /// Works like OnEnergyRefillPressed but sends request type 1 instead of 2. It also shows the
    /// "Refilling" connecting screen after issuing the request, and the callback hides that screen
    /// for every result code.
    /// </summary>
    void OnHealthRefillPressed()
    {
        if (Constants.getPlayerCoins() >= 10 && HealthManager.HealthPercentage < 1)
        {
            ServerCallHandler.BuyRefill(this, 1, (code, msg, itemId) =>
                {
                    switch (code)
                    {
                        case ServerConstants.ResponceStatusCodes.Success:
                            HealthManager.FillHealth();
                            Constants.decrementPlayerCoins(10);
                            reloadCash();
                            OnHealthRefillCanceled();
                            break;
                        default:
                            errorScreen.ShowErrorScreen(msg, () =>
                                {
                                    OnHealthRefillPressed();
                                });
                            break;
                    }
                    HideConnectingScreen();
                }
            );
            ShowConnectingScreen("Refilling");
        }
        else if (Constants.getPlayerCoins() < 10)
        {
            StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(true);
            OnHealthRefillCanceled();
        }
    }

    void OnEnergyRefillCanceled()
    {
        Energy.MoveToPostion(1, false, 0);
    }

    void OnHealthRefillCanceled()
    {
        Health.MoveToPostion(1, false, 0);
    }

    void OnLeaderboardBack()
    {
        isLeaderboardView = false;
        Leaderboard.MoveToPostion(1, false, 0);
    }

    //**** Level Main
    void OnRandomHuntPressed()
    {
        selectedLevelType = LevelType.RANDOM;
        LevelsMain.MoveToPostion(1);

        Constants.Selected_Level = -1;
        currentView = View.START2;
        Main2.MoveToPostion(0, false, 0.25f, () =>
            {
                enableFire();
            });
        GunsModel.MoveToPostion(0, false, 0.5f);
        CategoryUpgradeSection.MoveToPostion(0, false, 0.7f);
    }

    /// <summary>
    /// Zero-based, while Constants.CURRENT_EPISODE is one-based. The third button, for example,
    /// sets CURRENT_EPISODE to 3 and SelectedEpisode to 2.
    /// </summary>
    int SelectedEpisode = 0;
    /// <summary>
    /// Each serial button differs only in its episode numbers. All of them set the LEVELSSERIAL
    /// view, which back leaves for START.
    /// </summary>
    void OnSerialHuntPressed1()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 1;
        SelectedEpisode = 0;
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;
        LevelsMain.MoveToPostion(1);
    }
    void OnSerialHuntPressed2()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 2;
        SelectedEpisode = 1;
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;
        LevelsMain.MoveToPostion(1);
    }

    void OnSerialHuntPressed3()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 3;
        SelectedEpisode = 2;
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;
        LevelsMain.MoveToPostion(1);
    }

    void OnSerialHuntPressed4()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 4;
        SelectedEpisode = 3;
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;
        LevelsMain.MoveToPostion(1);
    }





    void OnSpecialHuntPressed()
    {
    }

    /// <summary>
    /// Unlocks the input that ShowLevelUpScreen locked, grants 1 gold (the "1" shown as the
    /// reward), refills energy, and slides the screen away.
    /// </summary>
    void OnLevelUpContinuePressed()
    {
        SetIgnoreInput(false);
        ServerPreference.AddGold(1);
        reloadCash();
        EnergyManager.FillEnergy();
        LevelUp.MoveToPostion(1, false, 0, () =>
            {
            }
        );
    }

    /// <summary>
    /// Locks input until the continue button is pressed. It refreshes only the coin text, while
    /// reloadCash refreshes both coins and cash.
    /// </summary>
    void ShowLevelUpScreen(int level)
    {
        SetIgnoreInput(true);
        levelUpScreenVal.text = level.ToString();
        levelUpScreenReward.text = "1";
        coinCurrency.text = "" + Constants.getPlayerCoins();
        LevelUp.MoveToPostion(0);
        Methods.playSound(levelUpSound);
    }
}
