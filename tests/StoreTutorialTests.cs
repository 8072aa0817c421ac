// Menu store and tutorials: upgrades, hunts, purchases, sign-in, menu tutorials, menu animations, country selection.
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTutorialTests
{
    /// <summary>
    /// Finds the scene's MainMenu object anew each time it is read, so it still works after a test
    /// reloads the menu.
    /// </summary>
    static MainMenu Menu => Object.FindObjectOfType<MainMenu>();
    /// <summary>
    /// Uses activeInHierarchy, so an object whose own flag is on but sits under an inactive parent
    /// counts as hidden.
    /// </summary>
    static bool On(string name) => Play.Obj(name).activeInHierarchy;
    /// <summary>
    /// Reads the first TextMesh found on the object or its children, which is where the tutorial
    /// prompts keep their text.
    /// </summary>
    static string Text(string parent) => Play.Obj(parent).GetComponentInChildren<TextMesh>().text;

    // A fresh game with some progress saved, then the menu.
    static void Menu_(bool prePlayDone = false, int cash = 0)
    {
        // The saved values are written after the fresh start and before the menu loads, so the
        // menu reads them on load; calling Fresh later would wipe them.
        Play.Fresh();
        if (prePlayDone) Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
        Constants.setPlayerCash(cash);
        LocaleSelectionManager.SetLocale(0);
        Host.Load("MainMenu");
        Play.Do("wait 1");
    }

    [Fact]
    public void An_upgrade_bought_with_cash_raises_the_stat_the_next_level_reads_and_back_returns_to_the_tank_area()
    {
        // With 150 cash the upgrade costs 100 here, so the balance drops to 50 and the assertions
        // below depend on that price.
        Menu_(cash: 150);
        Play.Do("send MainMenu OnPlayButtonPressed", "wait 1", "send MainMenu OnUpgradePressed", "wait 1",
            "send StorePrefab OnUpgradeWithCash", "key Escape", "wait 1.5");
        Assert.Equal(50, Constants.getPlayerCash());
        Assert.Equal(MainMenu.View.START2, Menu.currentView);
        Assert.Equal(Vector3.zero, Play.Pos("Main2"));
        Host.Load("LevelScene2");
        // The upgrade is bought in the menu and checked in a freshly loaded level, so the stat
        // must be saved, not only held by the store.
        Assert.Equal(110, Play.Get<HealthController>("PlayerTank").health);   // stability tab before the post-play tutorial
    }

    [Fact]
    public void Random_hunt_returns_to_the_tank_area_and_a_serial_hunt_level_button_starts_that_mission()
    {
        bool level2 = false;
        Menu_(prePlayDone: true);
        Play.Do("send MainMenu OnPlayButtonPressed", "wait 1", "send MainMenu OnPlayButtonPressed", "wait 1",
            "send MainMenu OnRandomHuntPressed", "wait 1.5");
        // A selected level of -1 is how the random hunt is recorded, as opposed to the numbered
        // missions chosen below.
        Assert.Equal(-1, Constants.Selected_Level);
        Assert.Equal(MainMenu.View.START2, Menu.currentView);
        Assert.Equal(Vector3.zero, Play.Pos("Main2"));
        Play.Do("send MainMenu OnPlayButtonPressed", "wait 1.5", "send MainMenu OnPlayButtonPressed", "wait 9.5");
        Assert.Equal("DragonSceneContracts", Application.loadedLevelName);   // the random hunt's contracts scene
        // The menu is rebuilt from a fresh start before the serial hunt, so nothing from the
        // random hunt carries over.
        Menu_(prePlayDone: true);
        // The handler is attached before the button click, so the flag can only turn true from
        // that click's selection.
        LevelButtonsInitializer.OnLevel2Selected += () => level2 = true;
        Play.Do("send MainMenu OnPlayButtonPressed", "wait 1", "send MainMenu OnPlayButtonPressed", "wait 1.5", "send MainMenu OnSerialHuntPressed1", "wait 1");
        Assert.Equal(1, Constants.CURRENT_EPISODE);
        Assert.Equal(Vector3.zero, Play.Pos("LevelSelectScreen"));
        // In episode 1 the second button shows "2", matching the mission it starts.
        Assert.Equal("2", Play.Get<LevelButtonController>("LevelButton2").label.text);
        Play.Do("click LevelButton2", "wait 9.5");
        Assert.Equal(2, Constants.Selected_Level);
        Assert.True(level2);
        Assert.Equal("LevelScene2", Application.loadedLevelName);
    }

    [Fact]
    public void Purchase_buttons_open_the_IAP_pages_billing_answers_unpaid_and_facebook_opens_its_url()
    {
        Menu_();
        Play.Do("send MainMenu OnOffersPressed", "wait 1");
        Assert.Equal(Vector3.zero, Play.Pos("IAPScreen"));
        Assert.True(On("coinsPage") && !On("cashPage"));
        Play.Do("key Escape", "wait 1");
        // Escape moves the IAP screen away from the origin; the origin is where this test expects
        // open screens to sit.
        Assert.NotEqual(Vector3.zero, Play.Pos("IAPScreen"));
        Play.Do("send MainMenu OnAdCashPressed", "wait 1");
        Assert.True(!On("coinsPage") && On("cashPage"));
        Play.Do("key Escape", "send MainMenu OnAdCoinsPressed", "wait 1");
        Assert.True(On("coinsPage") && !On("cashPage"));
        Play.Do("key Escape", "wait 1", "send MainMenu OnInApPressed", "wait 1");
        Assert.Equal(Vector3.zero, Play.Pos("IAPScreen"));
        Play.Do("send MainMenu OnRemoveAdsPressed", "send MainMenu OnRestorePressed", "send MainMenu OnFBLikePressed");
        Assert.False(PreferenceManager.AdsRemoved);
        // Remove-ads and restore each write one billing line, while the Facebook press opens a URL
        // instead, giving two lines here.
        Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("Billing:")));
        Assert.StartsWith("https://www.facebook.com/", Assert.Single(Engine.OpenedURLs));
        // Until billing reports a payment, restore leaves ads on; once Paid is set the same
        // restore turns ad removal on.
        InAppHandler.Paid = true;
        Play.Do("send MainMenu OnRestorePressed");
        Assert.True(PreferenceManager.AdsRemoved);
    }

    [Fact]
    public void Log_in_and_automatic_sign_in_are_refused_so_the_button_stays_and_achievements_ask_the_service()
    {
        Play.Fresh();
        // A remembered log-in makes the menu try to sign in by itself on load, and the refused
        // answer is what the next assertion reads.
        PreferenceManager.HasLogIn = true;
        Host.Load("MainMenu");
        Play.Do("wait 0.5");
        Assert.Contains("GPGUI: Got Login Response: False", Engine.Log);
        Play.Do("send MainMenu OnLoginPressed", "send MainMenu OnAchievementsPressed");
        Assert.Contains("Failed to sign in with Google Play Games.", Engine.Log);
        // After both sign-in attempts fail the sign-in button must still be shown.
        Assert.True(On("SigIn_Btn"));
        // Achievements are requested from the service even though sign-in failed, and exactly
        // once.
        Assert.Equal(1, PlayServicesManager.AchievementRequests);
    }

    [Fact]
    public void Sign_in_accepted_hides_the_button_and_is_remembered()
    {
        Menu_();
        Engine.SignInAnswer = true;
        Play.Do("send MainMenu OnLoginPressed");
        // An accepted answer hides the button at once and stores the log-in, and the reload checks
        // the stored flag keeps it hidden.
        Assert.False(On("SigIn_Btn"));
        Assert.True(PreferenceManager.HasLogIn);
        Host.Load("MainMenu");
        Assert.False(On("SigIn_Btn"));
    }

    [Fact]
    public void First_launch_shows_the_pre_play_tutorial_and_play_from_the_tank_area_goes_straight_to_level_1()
    {
        Menu_();
        // With no pre-play tutorial saved as done, it appears as soon as the menu opens.
        Assert.True(On("PrePlayTutorial"));
        Play.Do("send MainMenu OnPlayButtonPressed", "wait 2");
        Assert.Equal("Lets get familiar with what we have!", Text("PlayEnforcer"));
        Play.Do("send MainMenu OnPlayButtonPressed", "wait 9.5");
        Assert.Equal(1, Constants.Selected_Level);
        Assert.Equal("LevelScene1", Application.loadedLevelName);
    }

    [Fact]
    public void After_mission_3_is_won_the_post_play_tutorial_leads_to_an_upgrade_and_battle_then_is_done()
    {
        Play.Fresh();
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
        LocaleSelectionManager.SetLocale(0);
        // Mission 3 is selected with 100 cash before the level loads, so the win below counts as
        // winning mission 3.
        Constants.Selected_Level = 3;
        Constants.currentCash = 100;
        Host.Load("LevelScene3");
        // The completion message is sent straight to the HUD, and four seconds let the game return
        // to the menu.
        Play.Do("wait 0.5", "send HUDCamera lvlComplete", "wait 4");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(On("PostPlayTutorial"));
        Assert.Equal("Lets do some upgrades!", Text("StoreEnforcer"));
        Play.Do("send MainMenu OnUpgradePressed", "wait 1");
        Assert.Equal("Select Cannon for upgrades", Text("TurretEnforcer"));
        Play.Do("send StorePrefab OnDamage true", "wait 1.5");
        // Picking the cannon hides the cannon prompt and shows the upgrade prompt, each step of
        // the tutorial replacing the one before.
        Assert.False(On("TurretEnforcer"));
        Assert.Equal("Select upgrade for upgrades", Text("UpgradeEnforcer"));
        Play.Do("send StorePrefab OnUpgradeWithCash", "wait 1");
        Assert.Equal("Hit back button to go back", Text("BackEnforcer"));
        Play.Do("key Escape", "wait 3");
        Assert.False(On("BackEnforcer"));
        Assert.Equal("Select Battle button to\ncontinue", Text("LevelsEnforcer"));
        // The tutorial is not marked done after the upgrade and back steps; only the Battle press
        // below finishes it.
        Assert.False(Tank3DMenuTutorialManager.IsPostPlayTutorialDone());
        Play.Do("send MainMenu OnPlayButtonPressed", "wait 1");
        Assert.False(On("LevelsEnforcer"));
        Assert.True(Tank3DMenuTutorialManager.IsPostPlayTutorialDone());
        Assert.Equal(MainMenu.View.LEVELSMAIN, Menu.currentView);
    }

    [Fact]
    public void Menu_animations_assemble_and_scatter_the_play_button_loop_the_shine_move_the_camera_and_pulse_pointers()
    {
        Menu_();
        Transform pointer = Play.Obj("OptionsButton").transform.Find("Pointer"), mask = Play.Obj("depthMask").transform;
        float top = 0;
        // Twenty-five samples 0.04 s apart cover one second, and the highest pointer height seen
        // must land between 0.25 and 0.3.
        for (int i = 0; i < 25; i++) { Play.Do("wait 0.04"); top = System.Math.Max(top, pointer.localPosition.y); }
        Assert.InRange(top, 0.25f, 0.3f);
        PlayComponentsAnim play = Play.Get<PlayComponentsAnim>("PlayButton");
        // Before any press every up-piece of the play button is active and at its first target
        // position.
        Assert.All(play.ButtonUpComp, p => Assert.True(p.gameObject.activeInHierarchy && p.transform.localPosition == p.positionTarget[0]));
        Assert.True(mask.localPosition.x > 0);
        Play.Do("wait 0.5", "send MainCamera MoveToPostion 1", "wait 1");
        Assert.Equal(new Vector3(0, 3, -12), Camera.main.transform.localPosition);
        Play.Do("click PlayButton", "send MainMenu OnPlayButtonPressed", "wait 2");
        Assert.False(play.UpComp.activeSelf);
        // After the press the down-pieces from index 2 through 13 have reached their second
        // targets.
        Assert.All(play.ButtonDownComp.Skip(2).Take(12), p => Assert.True(p.transform.localPosition == p.positionTarget[1]));
        Play.Do("send MainMenu OnUpgradePressed", "key Escape", "wait 1");
        // Going into the upgrades and backing out leaves the camera at (0, 2, -8), not at the (0,
        // 3, -12) set above.
        Assert.Equal(new Vector3(0, 2, -8), Camera.main.transform.localPosition);
        Play.Do("wait 1", "key Escape", "wait 2");
        Assert.Equal(MainMenu.View.START, Menu.currentView);
        Assert.False(play.DownComp.activeSelf);
        // Backing out to the start view puts the play button together again, the same as when the
        // menu opened.
        Assert.All(play.ButtonUpComp, p => Assert.True(p.gameObject.activeInHierarchy && p.transform.localPosition == p.positionTarget[0]));
    }

    [Fact]
    public void Arrows_scroll_within_the_list_select_saves_the_country_and_a_level_flags_one_of_its_rivals()
    {
        Play.Fresh("LocaleSelection");
        // The first left press comes at the start of the list, the twelve right presses run to its
        // end, and the last left press steps back one, checking that the arrows stop at both ends.
        Play.Do("send LocaleSelection OnLeftArrow");
        for (int i = 0; i < 12; i++) Play.Do("send LocaleSelection OnRightArrow");
        Play.Do("send LocaleSelection OnLeftArrow", "wait 3");
        Assert.InRange(Play.Pos("Content").x, -4001, -3999);   // Russia, the 11th of 12
        Play.Do("send LocaleSelection OnSelect", "wait 0.1");
        Assert.Equal((int)LocaleSelectionManager.Country.Russia, LocaleSelectionManager.GetLocale());
        // The first scene line is skipped so only the loads after the selection are compared, in
        // this order.
        Assert.Equal(new[] { "Scene: LoadingScene", "Scene: ServerLogin", "Scene: MainMenu" }, Engine.Log.Where(l => l.StartsWith("Scene:")).Skip(1));
        Host.Load("LevelScene2");
        EnemyLocaleTagger flags = Play.Get<EnemyLocaleTagger>("EnemyFlag");
        // Of the twelve enemy flags, only index 11 is active.
        Assert.Equal(new[] { 11 }, Enumerable.Range(0, 12).Where(i => flags.Flags[i].gameObject.activeSelf));   // USA
    }

    [Fact]
    public void Prompts_wrap_at_the_width_a_longer_word_standing_alone()
    {
        // At width 9, "Lets get" (8 characters) cannot take " familiar", while "with what" fits
        // exactly at 9.
        Assert.Equal("Lets get\nfamiliar\nwith what\nwe have!", Constants.ResolveTextSize("Lets get familiar with what we have!", 9));
        // At width 3, "upgrades" is longer than the width and gets its own line, the double space
        // leaves no empty line, and "b c" fits exactly.
        Assert.Equal("a\nupgrades\nb c", Constants.ResolveTextSize("a  upgrades b c", 3));
    }

    [Fact]
    public void After_the_post_play_tutorial_the_store_opens_on_damage_each_tab_raises_its_stat_and_too_little_cash_opens_IAP()
    {
        Play.Fresh();
        // Marking the post-play tutorial done lets the store open on the damage tab with no
        // tutorial steps in the way.
        Tank3DMenuTutorialManager.SetPostPlayTutorialDone(1);
        PreferenceManager.setAirGunZoom(0, 0.6f);
        Constants.setPlayerCash(350);
        Host.Load("MainMenu");
        Play.Do("send MainMenu OnUpgradePressed", "send StorePrefab OnUpgradeWithCash", "send StorePrefab OnClipSize true",
            "send StorePrefab OnUpgradeWithCash", "send StorePrefab OnStability true", "send StorePrefab OnUpgradeWithCash");
        // Three upgrades at 100 each take 350 down to 50, with damage reaching 12, zoom going from
        // the saved 0.6 to 0.5, and stability reaching 110.
        Assert.Equal(new[] { 12f, 0.5f, 110f }, new[] { PreferenceManager.getAirGunDamage(0), PreferenceManager.getAirGunZoom(0), PreferenceManager.getAirGunStability(0) });
        Assert.Equal(50, Constants.getPlayerCash());
        // With 50 left a fourth upgrade is refused: stability and cash stay as they were and the
        // IAP screen opens.
        Play.Do("send StorePrefab OnUpgradeWithCash", "wait 1");
        Assert.Equal(110f, PreferenceManager.getAirGunStability(0));
        Assert.Equal(50, Constants.getPlayerCash());
        Assert.True(Menu.isIAPView);
        Assert.Equal(Vector3.zero, Play.Pos("IAPScreen"));
    }

    [Fact]
    public void Back_from_upgrades_returns_even_when_the_upgrade_sync_fails()
    {
        Menu_();
        Play.Do("send MainMenu OnPlayButtonPressed", "wait 1", "send MainMenu OnUpgradePressed");
        // The error is set after the upgrade view opens, so only the sync done on back fails.
        ServerCallHandler.SimulatedError = "offline";
        Play.Do("key Escape");
        Assert.Equal(MainMenu.View.UPGRADE, Menu.currentView);   // until the answer
        Play.Do("wait 0.1");
        Assert.Contains("Error: Item upgrade sync failed: offline", Engine.Log);
        // The failed sync is logged as an error, but the menu still leaves the upgrade view.
        Assert.Equal(MainMenu.View.START2, Menu.currentView);
    }

    // The post-play tutorial in the upgrade view; it starts after a won mission 3.
    static void PostPlayStore()
    {
        Play.Fresh();
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
        Tank3DMenuTutorialManager.SetTutorialLevelTrack(3);
        // Both flags are set by one chained assignment so the menu treats this load as a return
        // from gameplay, which the post-play tutorial waits for.
        Constants.FromNextOrMenu = Constants.isComingFromGameplay = true;
        // 500 cash is enough for every upgrade these tutorial tests buy.
        Constants.setPlayerCash(500);
        Host.Load("MainMenu");
        Play.Do("send MainMenu OnUpgradePressed");
    }

    [Fact]
    public void Post_play_tutorial_asks_for_back_only_after_a_turret_upgrade_and_skips_one_turret_prompt_after_it()
    {
        PostPlayStore();
        Play.Do("send StorePrefab OnClipSize true", "send StorePrefab OnUpgradeWithCash", "wait 1");
        Assert.False(On("BackEnforcer"));   // an engine press first: id 1
        PostPlayStore();
        // Damage, upgrade, then damage again: the back prompt now stays, and the second turret
        // press does not bring back the upgrade prompt.
        Play.Do("send StorePrefab OnDamage true", "send StorePrefab OnUpgradeWithCash", "send StorePrefab OnDamage true");
        Assert.True(On("BackEnforcer"));
        Assert.False(On("UpgradeEnforcer"));   // AvoidTurret
        Play.Do("send StorePrefab OnDamage true");
        // The next turret press is not skipped, so only one turret press is ignored after the
        // upgrade.
        Assert.True(On("UpgradeEnforcer"));
    }

    [Fact]
    public void Post_play_tutorial_waits_for_a_return_from_a_mission_or_a_play_press()
    {
        Play.Fresh();
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
        Tank3DMenuTutorialManager.SetTutorialLevelTrack(3);
        Host.Load("MainMenu");
        // The tutorial track is at 3, but the menu was not reached from gameplay, so nothing is
        // shown until Play is pressed.
        Assert.False(On("PostPlayTutorial"));
        Play.Do("send MainMenu OnPlayButtonPressed");
        Assert.True(On("PostPlayTutorial"));
    }

    [Fact]
    public void A_panel_move_calls_its_onComplete_after_the_delay_and_the_tween_then_may_hide_the_panel()
    {
        Menu_();
        bool done = false;
        // A 0.5 s delay is given along with a callback; the later call to another position does
        // not stop that callback from running.
        Menu.Main2.MoveToPostion(0, true, 0.5f, () => done = true);
        Menu.Main2.MoveToPostion(2);
        Play.Do("wait 1.1");
        // At 1.1 s the callback has not run yet; by 1.3 s it has, and Main2 is hidden by then.
        Assert.False(done);
        Play.Do("wait 0.2");
        Assert.True(done);
        Assert.False(On("Main2"));
    }

    [Fact]
    public void Level_buttons_number_the_chosen_episode_and_slide_out_on_back()
    {
        Menu_(prePlayDone: true);
        Play.Do("send MainMenu OnPlayButtonPressed", "wait 1", "send MainMenu OnPlayButtonPressed", "wait 1", "send MainMenu OnSerialHuntPressed3", "wait 1");
        // Episode 3 numbers its four buttons 9 to 12, which is (3 - 1) × 4 + 1 onward, since
        // episode 1 starts at 1.
        Assert.Equal(new[] { "9", "10", "11", "12" }, Menu.LevelSelectScreen.GetComponent<LevelButtonsInitializer>().buttons.Select(b => b.label.text));
        Play.Do("key Escape", "wait 1");
        Assert.Equal(MainMenu.View.START, Menu.currentView);
        // After back the level screen has left the origin and the menu is in the start view.
        Assert.NotEqual(Vector3.zero, Play.Pos("LevelSelectScreen"));
    }
}
