/*
 * Drives the main menu scene through the Play helpers and checks what it shows and how it moves
 * between views. Menu resets the whole game, marks both tutorials done, picks a country, lets a
 * test seed saved state, and only then loads MainMenu, so the scene starts from the seeded values.
 * Tests then run scripted commands (waits, keys, clicks and messages sent to named objects) and
 * read back the current view, label texts, panel positions and manager values. The waits are sized
 * to the menu's transitions and delays, so shortening one can make a later assertion run too
 * early. The last two tests call the energy and XP managers after a bare reset, with no scene
 * loaded.
 */
using UnityEngine;
using Xunit;
using View = MainMenu.View;

public class MenuTests
{
    // A returning player (tutorials done, country chosen) opens the menu; setup runs before the scene loads.
    static MainMenu Menu(System.Action setup = null)
    {
        // Fresh clears the engine, PlayerPrefs and every static field, so saved settings and flags
        // from an earlier test cannot leak into this one.
        Play.Fresh();
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
        Tank3DMenuTutorialManager.SetPostPlayTutorialDone(1);
        LocaleSelectionManager.SetLocale(0);
        // Runs after the defaults and before the load, so anything the scene reads while starting
        // already sees the seeded values.
        if (setup != null) setup();
        Host.Load("MainMenu");
        return Play.Get<MainMenu>("MainMenu");
    }

    static string Text(string name) { return Play.Get<TextMesh>(name).text; }
    /// <summary>
    /// A panel counts as shown when its local y is above -1, so these tests read a panel's
    /// position, not its active flag, to tell whether it is on screen.
    /// </summary>
    static bool Shown(string panel) { return Play.Obj(panel).transform.localPosition.y > -1; }
    /// <summary>
    /// activeSelf ignores the parents, so an object under an inactive parent still counts as on.
    /// </summary>
    static bool On(string name) { return Play.Obj(name).activeSelf; }
    /// <summary>
    /// Sent as a message to the menu object, so it needs no visible button and works from any view.
    /// </summary>
    const string PlayPress = "send MainMenu OnPlayButtonPressed";

    [Fact]
    public void Main_menu_shows_balances_settings_level_and_meters()
    {
        Menu(() =>
        {
            Constants.setPlayerCoins(25);
            Constants.setPlayerCash(300);
            PreferenceManager.setSoundStatus(false);
            PreferenceManager.setMusicStatus(false);
            PreferenceManager.addXP(130);               // level 2: 30 of 200
            Constants.CachedServerData_GangBO.killPoints = 7;
            EnergyManager.UseEnergy();
            EnergyManager.UseEnergy();                  // 3 left, the next in 10 minutes
            PlayerPrefs.SetFloat("HEALTH_VALUE", 4.5f);
        });
        // One second lets the menu finish starting up before any label is read.
        Play.Do("wait 1");
        Assert.Equal("25", Text("coinCurrency"));
        Assert.Equal("300", Text("cashCurrency"));
        Assert.Equal("Sounds / Off", Text("soundLabel"));
        Assert.Equal("Music / Off", Text("musicLabel"));
        Assert.Equal("Notification / On", Text("notificationLabel"));
        Assert.Equal("2", Text("levelNumber"));
        // The bar scales with progress in the current level: 30 of the 200 XP needed gives 30 /
        // 200 = 0.15, checked to three decimals.
        Assert.Equal(0.15f, Play.Obj("levelBar").transform.localScale.x, 3);
        Assert.Equal("7", Text("killCount"));
        Assert.Equal("TOP\n1%", Text("position"));
        Assert.Equal("will increase in 10 minutes", Text("energyTime"));
        // With 3 of 5 points left, bar 2 is on and bar 3 is off, so the bars count from 0.
        Assert.True(On("energyBars2"));
        Assert.False(On("energyBars3"));
        // A health of 4.5 lights bar 3 but not bar 4.
        Assert.True(On("healthBars3"));
        Assert.False(On("healthBars4"));
        // Filling energy while the scene runs checks that the display follows the manager within
        // 0.1 s, with no reload.
        EnergyManager.FillEnergy();
        Play.Do("wait 0.1");
        Assert.Equal("is currently full", Text("energyTime"));
        Assert.True(On("energyBars4"));
    }

    [Fact]
    public void Play_walks_into_the_tank_area_and_mission_screen_and_Back_walks_out_one_view_at_a_time()
    {
        MainMenu m = Menu();
        // The first press moves from START to START2 once its transition ends.
        Play.Do(PlayPress, "wait 1");
        Assert.Equal(View.START2, m.currentView);
        // The mission screen's transition takes longer, hence the 1.5 s wait.
        Play.Do(PlayPress, "wait 1.5");
        Assert.Equal(View.LEVELSMAIN, m.currentView);
        Assert.True(Shown("LevelsMain"));
        Assert.False(Shown("Main2"));
        // Escape and P both act as Back, and each steps back exactly one view.
        Play.Do("key Escape", "wait 1");
        Assert.Equal(View.START2, m.currentView);
        Assert.True(Shown("Main2"));
        Assert.False(Shown("LevelsMain"));
        Play.Do("key P", "wait 1.5");
        Assert.Equal(View.START, m.currentView);
        Assert.True(Shown("MainMenuBottomBar"));
        Assert.False(Engine.QuitRequested);
        // On the first view there is nothing left to close, so Back asks the engine to quit.
        Play.Do("send MainMenu OnBackButtonPressed");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Back_is_ignored_in_a_transition_on_the_connecting_screen_and_when_not_allowed()
    {
        MainMenu m = Menu();
        Play.Do(PlayPress, "key Escape");                // within the 0.9 s transition
        // The view already reads START2 during the transition, and the dropped Escape leaves it
        // there.
        Assert.Equal(View.START2, m.currentView);
        Play.Do("wait 1", "send MainMenu ShowConnectingScreen Loading", "key Escape");
        Assert.Equal(View.START2, m.currentView);
        Play.Do("send MainMenu HideConnectingScreen");
        // With the flag false even a direct Back message is refused; it stays false until set
        // again, so it must be restored before the last Escape can step back.
        Constants.IsBackAllowed = false;
        Play.Do("send MainMenu OnBackButtonPressed");
        Assert.Equal(View.START2, m.currentView);
        Constants.IsBackAllowed = true;
        Play.Do("key Escape");
        Assert.Equal(View.START, m.currentView);
    }

    [Fact]
    public void Play_on_the_mission_screen_spends_one_energy_point_and_loads_the_level_9_s_later()
    {
        Menu();
        // The level button is clicked at 2.5 s after the scene loads; the final wait leaves the
        // clock at 3.0 s.
        Play.Do(PlayPress, "wait 1", PlayPress, "wait 1.5", "click LevelButton2", "wait 0.5");
        Assert.True(On("sparks"));
        // The bars drop at once while the stored value still reads 5, so the point is spent only
        // when the level loads.
        Assert.False(On("bars4"));
        Assert.Equal(5, EnergyManager.EnergyValue);
        Play.Do(PlayPress, "wait 1");                    // a second press neither syncs nor spends again
        Assert.Equal(1, Play.Get<AudioSource>("energyConsumedSound").PlayCount);
        // Clicked at 2.5 s, the load is due at 11.5 s: after 3.0 + 1 + 7.4 = 11.4 s the menu is
        // still up, and at 11.6 s LevelScene2 has loaded with energy down to 4.
        Play.Do("wait 7.4");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Play.Do("wait 0.2");
        Assert.Equal(4, EnergyManager.EnergyValue);
        Assert.Equal("LevelScene2", Application.loadedLevelName);
    }

    [Fact]
    public void Mission_start_without_energy_opens_the_energy_popup_and_a_server_error_retries_the_check()
    {
        // Five uses from the full five leave zero, so the level button opens the energy popup
        // instead of starting.
        Menu(() => { for (int i = 0; i < 5; i++) EnergyManager.UseEnergy(); });
        Play.Do(PlayPress, "wait 1", PlayPress, "wait 1.5", "click LevelButton1", "wait 1");
        Assert.True(Shown("Energy"));
        Play.Do("key Escape", "wait 1");
        Assert.False(Shown("Energy"));
        EnergyManager.FillEnergy();
        // The simulated failure makes the next energy check show the error screen carrying that
        // message.
        ServerCallHandler.SimulatedError = "No connection";
        Play.Do("click LevelButton1", "wait 1");
        Assert.True(On("errorScreen"));
        Assert.Equal("No connection", Text("messageText"));
        // Retry repeats the check, and the 9.1 s wait covers the same 9 s delay before the level
        // loads.
        Play.Do("send errorScreen OnRetryPressed", "wait 9.1");
        Assert.Equal("LevelScene1", Application.loadedLevelName);
    }

    [Fact]
    public void Options_toggle_the_saved_settings_and_the_menu_music()
    {
        MainMenu m = Menu();
        AudioSource music = Play.Get<AudioSource>("BG");   // the menu music MainMenu.Start plays
        Assert.True(music.isPlaying);
        Play.Do("send MainMenu OnOptionsPressed", "wait 1.5");
        Assert.True(Shown("OptionsMenu"));
        // Each handler flips one saved setting and relabels it; the music one also stops the menu
        // music.
        Play.Do("send MainMenu OnSoundsPressed", "send MainMenu OnMusicPressed", "send MainMenu OnNotificationPressed");
        Assert.False(PreferenceManager.getSoundStatus());
        Assert.False(PreferenceManager.getMusicStatus());
        Assert.False(PreferenceManager.getNotificationStatus());
        Assert.Equal("Sounds / Off", Text("soundLabel"));
        Assert.Equal("Music / Off", Text("musicLabel"));
        Assert.Equal("Notification / Off", Text("notificationLabel"));
        Assert.False(music.isPlaying);
        // Pressing each again flips it back, and the music plays again.
        Play.Do("send MainMenu OnSoundsPressed", "send MainMenu OnMusicPressed", "send MainMenu OnNotificationPressed");
        Assert.True(PreferenceManager.getSoundStatus() && PreferenceManager.getMusicStatus() && PreferenceManager.getNotificationStatus());
        Assert.Equal("Sounds / On", Text("soundLabel"));
        Assert.Equal("Music / On", Text("musicLabel"));
        Assert.Equal("Notification / On", Text("notificationLabel"));
        Assert.True(music.isPlaying);
        // Escape leaves options for START, not the whole menu.
        Play.Do("key Escape", "wait 1");
        Assert.Equal(View.START, m.currentView);
        Assert.False(Shown("OptionsMenu"));
    }

    [Fact]
    public void Refills_take_10_coins_and_fill_energy_and_health()
    {
        Menu(() =>
        {
            Constants.setPlayerCoins(25);
            EnergyManager.UseEnergy();
            PlayerPrefs.SetFloat("HEALTH_VALUE", 3f);
        });
        // A refill costs 10 coins: 25 becomes 15, energy goes from 4 to 5, and the popup closes
        // itself.
        Play.Do("send MainMenu OnEnergyPressed", "wait 1", "send MainMenu OnEnergyRefillPressed", "wait 1");
        Assert.Equal(5, EnergyManager.EnergyValue);
        Assert.Equal("15", Text("coinCurrency"));
        Assert.False(Shown("Energy"));
        // The health refill also costs 10, leaving 5 coins, and sets health from 3 to 10.
        Play.Do("send MainMenu OnHealthPressed", "wait 1", "send MainMenu OnHealthRefillPressed", "wait 1");
        Assert.Equal(10, HealthManager.HealthValue);
        Assert.Equal(5, Constants.getPlayerCoins());
        Assert.False(Shown("Health"));
        Assert.False(Shown("ConnectingScreen"));
    }

    [Fact]
    public void Refill_at_full_does_nothing_under_10_coins_opens_the_in_app_panel_and_Back_closes_popups()
    {
        Menu(() => Constants.setPlayerCoins(10));
        // At full energy the refill does nothing: the popup stays open and all 10 coins remain.
        Play.Do("send MainMenu OnEnergyPressed", "wait 1", "send MainMenu OnEnergyRefillPressed", "wait 1");
        Assert.True(Shown("Energy"));
        Assert.Equal(10, Constants.getPlayerCoins());
        Play.Do("key Escape", "wait 1");
        Assert.False(Shown("Energy"));
        Constants.setPlayerCoins(9);
        EnergyManager.UseEnergy();
        // With 9 coins, one short, and energy at 4, the refill swaps the popup for the in-app
        // panel and charges nothing.
        Play.Do("send MainMenu OnEnergyPressed", "wait 1", "send MainMenu OnEnergyRefillPressed", "wait 1");
        Assert.True(Shown("IAPScreen"));
        Assert.False(Shown("Energy"));
        Assert.Equal(4, EnergyManager.EnergyValue);
        Assert.Equal(9, Constants.getPlayerCoins());
        Play.Do("key Escape", "key Escape", "wait 1");  // the first goes to the energy popup, already closed
        Assert.False(Shown("IAPScreen"));
    }

    [Fact]
    public void Leaderboard_shows_the_connecting_screen_until_the_board_loads_and_Back_closes_it()
    {
        Menu();
        // After one second the board has loaded: the connecting text began with Loading and the
        // screen is hidden again.
        Play.Do("send MainMenu OnLeaderboardPressed", "wait 1");
        Assert.StartsWith("Loading", Text("connectingScreenTxt"));
        Assert.False(Shown("ConnectingScreen"));
        Assert.True(Shown("Leaderboard"));
        Assert.Equal("1", Text("countText"));
        Play.Do("key Escape", "wait 1");
        Assert.False(Shown("Leaderboard"));
    }

    [Fact]
    public void Leaderboard_pressed_while_its_load_fails_hides_the_connecting_screen_and_asks_again()
    {
        // The error is set before the scene loads, so the board's load fails; the connecting
        // screen must still be hidden afterwards.
        Menu(() => ServerCallHandler.SimulatedError = "down");
        Play.Do("send MainMenu OnLeaderboardPressed", "wait 1");
        Assert.False(Shown("ConnectingScreen"));
        Play.Do("key Escape", "wait 1");
        Assert.False(Shown("Leaderboard"));
        // A second press asks the server again, and this time the count label is filled.
        Play.Do("send MainMenu OnLeaderboardPressed", "wait 1");
        Assert.Equal("1", Text("countText"));
    }

    [Fact]
    public void Leaderboard_tier_is_the_best_threshold_the_count_reaches()
    {
        MainMenu m = Menu();
        // Feeds a board with thresholds 100, 50, 20 and top50 and reads the label flattened to one
        // line.
        System.Func<int, int, string> tier = (count, top50) =>
        {
            m.SetupTopBarLeaderboardPosition(new LeaderBoard { count = count, Top1Percent = 100, Top5Percent = 50, Top20Percent = 20, Top50Percent = top50 });
            return Text("position").Replace("\n", " ");
        };
        // Traced: 100 reaches 100 for 1%, 99 reaches 50 for 5%, 20 reaches 20, 5 reaches 5, 4
        // reaches none and gives 100%; a count of 0 also gives 100% although it equals a zero
        // top50.
        Assert.Equal("TOP 1%", tier(100, 5));
        Assert.Equal("TOP 5%", tier(99, 5));
        Assert.Equal("TOP 20%", tier(20, 5));
        Assert.Equal("TOP 50%", tier(5, 5));
        Assert.Equal("TOP 100%", tier(4, 5));
        Assert.Equal("TOP 100%", tier(0, 0));
    }

    [Fact]
    public void Level_up_after_a_mission_shows_the_new_level_and_Continue_rewards_and_frees_input()
    {
        MainMenu m = Menu(() =>
        {
            Constants.setPlayerCoins(3);
            // 100 XP completes level 1, which needs 100 × 1, so the level-up screen shows 2.
            PreferenceManager.addXP(100);
            EnergyManager.UseEnergy();
            Constants.ShouldShowLevelUp = true;
            Constants.isComingFromGameplay = true;
        });
        Play.Do("wait 1");
        Assert.True(Shown("LevelUp"));
        Assert.Equal("2", Text("levelUpScreenVal"));
        Play.Do("key Escape", "wait 1");                // input is locked
        Assert.Equal(View.START2, m.currentView);
        Play.Do("send MainMenu OnLevelUpContinuePressed", "wait 1");
        Assert.False(Shown("LevelUp"));
        // Continue gives one coin, 3 to 4, refills energy from 4 to 5, and unlocks input so Escape
        // works again.
        Assert.Equal("4", Text("coinCurrency"));
        Assert.Equal(5, EnergyManager.EnergyValue);
        Play.Do("key Escape");
        Assert.Equal(View.START, m.currentView);
        Play.Do("load MainMenu", "wait 1");             // shown once
        Assert.False(Shown("LevelUp"));
    }

    [Fact]
    public void Return_from_gameplay_opens_the_tank_area_and_asks_for_a_rating_every_third_time_past_level_6()
    {
        // Level 7 is past 6, and the flag marks a return from gameplay; both are set before the
        // load.
        MainMenu m = Menu(() => { PreferenceManager.latestLevel = 7; Constants.isComingFromGameplay = true; });
        Play.Do("wait 1");
        AnimateTweenUsingPositionRotationArray cam = Play.Get<AnimateTweenUsingPositionRotationArray>("MainCamera");
        Assert.Equal(View.START2, m.currentView);
        Assert.True(Shown("Main2"));
        // After one second the camera already sits at its first target position, the tank area's
        // view.
        Assert.Equal(cam.positionTarget[0], cam.transform.localPosition);
        Assert.True(Shown("RateUs"));
        Play.Do("send RateUs OnLaterPressed", "wait 1");
        Assert.False(Shown("RateUs"));
        Play.Do("key Escape");
        Assert.Equal(View.START, m.currentView);
        // The first return asked for a rating; of the next three reloads only the third asks
        // again. Each reload sets the flag again, as at the first load.
        for (int i = 0; i < 3; i++)
        {
            Constants.isComingFromGameplay = true;
            Play.Do("load MainMenu", "wait 1");
            Assert.Equal(i == 2, Shown("RateUs"));
        }
        Play.Do("send RateUs OnRatePressed", "wait 1");
        Assert.False(Shown("RateUs"));
        // Rate closes the prompt and records that the player has rated.
        Assert.True(PreferenceManager.HasRatedUs);
    }

    [Fact]
    public void Rate_us_waits_past_level_6()
    {
        Menu(() => { PreferenceManager.latestLevel = 6; Constants.isComingFromGameplay = true; });
        Play.Do("wait 1");
        Assert.False(Shown("RateUs"));
        // At level 6 the counter stays at 0, so returns there do not count toward the third-time
        // prompt.
        Assert.Equal(0, PreferenceManager.RateUsCounter);
    }

    /// <summary>
    /// Writes the value and the tick count of its clock straight to PlayerPrefs, so the manager's
    /// next read must catch up on the time since.
    /// </summary>
    static void SaveEnergy(int value, long since)
    {
        PlayerPrefs.SetInt("ENERGY_VALUE", value);
        PlayerPrefs.SetString("ENERGY_TIME", since.ToString());
    }

    [Fact]
    public void Energy_comes_back_one_point_per_10_minutes_of_real_time_up_to_5()
    {
        Play.Fresh();
        long now = System.DateTime.UtcNow.Ticks, minute = System.TimeSpan.TicksPerMinute;
        SaveEnergy(1, now - 25 * minute);
        Assert.Equal(3, EnergyManager.EnergyValue);     // the saved clock moves on 20 minutes
        // 25 minutes less the 20 credited leaves 5 to the next point, 300 s, with slack down to
        // 295 for the time the test takes.
        Assert.InRange(EnergyManager.TimeTillNextEnergy, 295, 300);
        SaveEnergy(2, now - 120 * minute);
        // 120 minutes would add 12 points to 2, but the value caps at 5 and the countdown reads 0.
        Assert.Equal(5, EnergyManager.EnergyValue);
        Assert.Equal(0, EnergyManager.TimeTillNextEnergy);
        EnergyManager.UseEnergy();                      // from full the clock starts now
        Assert.Equal(4, EnergyManager.EnergyValue);
        // A use from full restarts the clock, so a whole 600 s is left.
        Assert.InRange(EnergyManager.TimeTillNextEnergy, 595, 600);
    }

    [Fact]
    public void XP_levels_need_100_times_the_level_each()
    {
        Play.Fresh();
        int val = 0, max = 0;
        // 99 XP is short of the 100 for level 1, so no level-up is reported.
        Assert.False(PreferenceManager.addXP(99));
        Assert.Equal(1, PreferenceManager.getXP_LEVEL(ref val, ref max));
        Assert.Equal((99, 100), (val, max));
        // Adding 251 makes 350: 100 for level 1 and 200 for level 2 leave 50 of the 300 level 3
        // needs, and true reports the level-up.
        Assert.True(PreferenceManager.addXP(251));
        Assert.Equal(3, PreferenceManager.getXP_LEVEL(ref val, ref max));
        Assert.Equal((50, 300), (val, max));
    }
}
