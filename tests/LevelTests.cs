// Level play from the level scenes (tank start, driving, firing, aim, kills, enemy tanks, pickups) and the rules it rests on.
using UnityEngine;
using Xunit;
using Pick = PickUpItem.PickUpItemEnumeration;

public class LevelTests
{
    /// <summary>
    /// Stores 2 under SELECTED_GUN. With it, LevelScene2 is expected to bring up the robot on
    /// PlayerTank2, whose Animator the robot checks read.
    /// </summary>
    static void Robot() { PlayerPrefs.SetInt("SELECTED_GUN", 2); }
    /// <summary>
    /// Searches the named root and its active descendants depth first, root first, and returns the
    /// first match found under that object.
    /// </summary>
    static T In<T>(string root) where T : Component { return Play.Obj(root).GetComponentInChildren<T>(); }
    static HealthController Health(string root) { return In<HealthController>(root); }
    /// <summary>
    /// World yaw in degrees. The checks compare two yaws through Mathf.DeltaAngle, so a wrap from
    /// 359 to 0 is not read as a large turn.
    /// </summary>
    static float Yaw(string name) { return Play.Obj(name).transform.eulerAngles.y; }
    /// <summary>
    /// Distance in the horizontal plane: a takes the height of b, so only x and z count. It is
    /// compared with NavMeshAgent.remainingDistance and with points at other heights.
    /// </summary>
    static float Flat(Vector3 a, Vector3 b) { a.y = b.y; return Vector3.Distance(a, b); }
    /// <summary>
    /// FindObjectsOfType counts only components that are not destroyed and sit on active objects,
    /// so a destroyed rocket or explosion drops out of the count.
    /// </summary>
    static int Count<T>() where T : Object { return Object.FindObjectsOfType<T>().Length; }

    [Fact]
    public void Start_activates_the_selected_tank_with_its_stats_and_the_toggle_switches_joysticks()
    {
        // Gun 0's stats are written in the setup. The asserts read stability 150 back as the
        // tank's health, damage 25 as its damage and zoom 2 as the HUD rate of fire.
        Play.Level("LevelScene2", () =>
        {
            PreferenceManager.setAirGunStability(0, 150);
            PreferenceManager.setAirGunZoom(0, 2);
            PreferenceManager.setAirGunDamage(0, 25);
        });
        GameObject tank = Play.Obj("PlayerTank");
        Assert.True(tank.activeSelf);
        Assert.False(Play.Obj("PlayerTank2").activeSelf);
        Assert.Equal(150, tank.GetComponent<HealthController>().health);
        Assert.Equal(25, tank.GetComponent<HealthController>().damage);
        Assert.Equal(2, Play.Get<tempEvent>("HUDCamera").rateOfFire);
        Assert.Same(tank.transform.Find("CameraPivot"), Object.FindObjectOfType<SmoothFollow>().target);
        Assert.True(Play.Obj("SingleJoystick").activeSelf);
        Assert.False(Play.Obj("DoubleJoystick").activeSelf);
        Assert.True(tank.GetComponent<SingleJoyStickController>().enabled);
        Assert.False(tank.GetComponent<DoubleJoyStickController>().enabled);

        // One click swaps both which joystick object is active and which controller component is
        // enabled.
        Play.Do("click JoyToggle");
        Assert.False(Play.Obj("SingleJoystick").activeSelf);
        Assert.True(Play.Obj("DoubleJoystick").activeSelf);
        Assert.False(tank.GetComponent<SingleJoyStickController>().enabled);
        Assert.True(tank.GetComponent<DoubleJoyStickController>().enabled);
    }

    [Fact]
    public void A_promo_retry_loads_the_promo_tank_and_the_joystick_choice_lasts_across_loads()
    {
        // A promo retry with discounted weapon id 2 brings up PlayerTank2 instead of the selected
        // tank, and the follow camera targets that tank's CameraPivot.
        Play.Level("LevelScene2", () => { Constants.retryWithPromoTank = true; Constants.discountedWeaponInfo = new WeaponInfo { id = 2 }; });
        Assert.True(Play.Obj("PlayerTank2").activeSelf);
        Assert.False(Play.Obj("PlayerTank").activeSelf);
        Assert.Same(Play.Obj("PlayerTank2").transform.Find("CameraPivot"), Object.FindObjectOfType<SmoothFollow>().target);

        Constants.discountedWeaponInfo = null;   // no promo tank: the player's own selection
        // The toggle falls between two loads, and the second load still shows the double joystick,
        // so the choice outlives the scene. A further click switches back.
        Play.Do("load LevelScene2", "click JoyToggle", "load LevelScene2");
        Assert.True(Play.Obj("PlayerTank").activeSelf);
        Assert.True(Play.Obj("DoubleJoystick").activeSelf);
        Assert.False(Play.Obj("SingleJoystick").activeSelf);
        Play.Do("click JoyToggle");
        Assert.True(Play.Obj("SingleJoystick").activeSelf);
        Assert.False(Play.Obj("DoubleJoystick").activeSelf);
    }

    [Fact]
    public void Arrow_keys_and_the_double_joystick_drive_the_tank_and_turn_its_turret()
    {
        Play.Level();
        WheelCollider wheel = Play.Get<WheelCollider>("Wheel0");
        // Holding the up arrow for one second moves the tank more than one unit along +z from its
        // start.
        Play.Do("hold UpArrow", "wait 1");
        Assert.True(Play.Pos("PlayerTank").z > 1);
        Play.Do("release UpArrow", "wait 0.02");
        // Shortly after release, the wheel's motor torque is back to exactly zero.
        Assert.Equal(0, wheel.motorTorque);
        Play.Do("hold RightArrow", "wait 0.5", "release RightArrow");
        float yaw = Yaw("PlayerTank");
        // A yaw between 1 and 90 degrees means the right arrow turns the body clockwise seen from
        // above, by less than a quarter turn in half a second.
        Assert.InRange(yaw, 1, 90);
        Play.Do("hold A", "wait 0.5", "release A");
        // DeltaAngle(body, turret) of -5 after holding A for 0.5 s means the turret turned 5
        // degrees left of the body, a rate of 10 degrees per second.
        Assert.Equal(-5, Mathf.DeltaAngle(Yaw("PlayerTank"), Yaw("TankTurret")), 0);

        Play.Do("click JoyToggle", "wait 0.5");
        Vector3 at = Play.Pos("PlayerTank");
        // The left stick drives while TurretStick turns the turret right for one second. The +10
        // matches the same 10 degrees per second as the A key.
        Play.Do("drag 0 100", "drag 100 0 TurretStick", "wait 1", "lift");
        Assert.True(Vector3.Distance(at, Play.Pos("PlayerTank")) > 1);
        Assert.Equal(5, Mathf.DeltaAngle(Yaw("PlayerTank"), Yaw("TankTurret")), 0);   // -5 + 10
        Play.Do("drag 50 50", "drag 30 0 TurretStick", "wait 0.5");   // inside both dead zones
        // Zero torque and an unchanged turret offset show that these small drags are ignored.
        Assert.Equal(0, wheel.motorTorque);
        Assert.Equal(5, Mathf.DeltaAngle(Yaw("PlayerTank"), Yaw("TankTurret")), 0);
    }

    [Fact]
    public void The_single_joystick_turns_the_robot_and_feeds_its_animator_unless_the_tutorial_halts_it()
    {
        Play.Level("LevelScene2", Robot);
        Animator anim = Play.Get<Animator>("PlayerTank2");
        // The first drag value reaches the Animator unchanged as Vertical and the second as
        // Horizontal, and the robot's Root turns by more than half a degree in 0.2 s.
        Play.Do("drag 0.6 0.8", "wait 0.2");
        Assert.Equal(0.6f, anim.GetFloat("Vertical"));
        Assert.Equal(0.8f, anim.GetFloat("Horizontal"));
        Assert.True(Yaw("Root") > 0.5f);
        Play.Do("lift");
        // Lifting the finger resets Vertical to zero.
        Assert.Equal(0, anim.GetFloat("Vertical"));

        Tank3DGamePlayTutorial.HaltTurning = true;   // only forward is left
        // With turning halted, a drag whose second value is negative zeroes both parameters, while
        // 0.6 0.8 below still passes 0.8 to Horizontal.
        Play.Do("drag 0.6 -0.8");
        Assert.Equal(0, anim.GetFloat("Vertical"));
        Assert.Equal(0, anim.GetFloat("Horizontal"));
        Play.Do("drag 0.6 0.8");
        Assert.Equal(0.8f, anim.GetFloat("Horizontal"));
        Tank3DGamePlayTutorial.HaltMovement = true;
        // With movement halted too, even a straight drag of 0 1 leaves Horizontal at zero.
        Play.Do("drag 0 1");
        Assert.Equal(0, anim.GetFloat("Horizontal"));
    }

    [Fact]
    public void A_tank_with_no_wheel_grounded_for_five_seconds_is_set_upright()
    {
        Play.Level();
        Transform tank = Play.Obj("PlayerTank").transform;
        tank.GetComponent<Rigidbody>().isKinematic = true;   // stuck on its side in the air
        tank.position = new Vector3(0, 3, 0);
        // The tank is rolled 90 degrees about z with a yaw of 30 and held kinematic at height 3.
        // No wheel can touch ground and physics cannot move it, so only the righting logic changes
        // its pose.
        tank.rotation = Quaternion.Euler(0, 30, 90);
        Play.Do("wait 4.9");
        // At 4.9 s the height is unchanged. By 5.1 s the tank is lifted one unit to 4, upright
        // within a degree and keeping its yaw of 30.
        Assert.Equal(3, tank.position.y, 3);
        Play.Do("wait 0.2");
        Assert.Equal(4, tank.position.y, 3);
        Assert.Equal(0, Vector3.Angle(Vector3.up, tank.up), 1);
        Assert.Equal(30, tank.eulerAngles.y, 1);
    }

    [Fact]
    public void Space_launches_a_rocket_that_hits_the_enemy_ahead_and_shakes_the_camera()
    {
        Play.Level();
        // Space fires at once: the main camera's CameraShake is enabled and one rocket exists
        // before any time passes.
        Play.Do("key Space");
        Assert.True(Play.Get<CameraShake>("MainCamera").enabled);
        Assert.Equal(1, Count<RocketScript>());
        Play.Do("wait 0.5");
        // After 0.5 s the rocket has struck Tank2: health is 80 and its bar is 0.8, which is 80 /
        // 100.
        Assert.Equal(80, Health("Tank2").health);
        Assert.Equal(0.8f, Play.Get<UISlider>("Tank2Bar").value, 3);
        // The hit leaves an explosion clone, and the rocket itself is gone.
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Equal(0, Count<RocketScript>());
    }

    [Fact]
    public void The_fire_buttons_fire_the_tank_or_the_robot_and_reload_over_the_rate_of_fire()
    {
        Play.Level();
        // The on-screen fire button deals the same damage as Space.
        Play.Do("click fireBTN", "wait 0.5");
        Assert.Equal(80, Health("Tank2").health);

        Play.Level("LevelScene2", Robot);
        UISprite bar = Play.Get<UISprite>("ReloadBar");
        Play.Do("send HUDCamera fireButton");
        Assert.Equal(2, Count<RocketScript>());   // a target under the ray: two homing missiles
        Assert.Equal(0, bar.fillAmount, 1);
        // The press at 1.5 s leaves the bar at half, so it was refused mid-reload. The press at
        // 3.1 s empties the bar again, which fits a reload of about 3 s.
        Play.Do("wait 1.5", "send HUDCamera fireButton");
        Assert.Equal(0.5f, bar.fillAmount, 1);
        Assert.True(Health("Tank2").health < 100);
        Play.Do("wait 1.6", "send HUDCamera fireButton");
        Assert.Equal(0, bar.fillAmount, 1);

        int shots = Count<RocketScript>();
        Play.Do("send HUDCamera ContinuesFiringButton");
        Assert.Equal(shots + 2, Count<RocketScript>());   // a bullet from each gun
        Animator gun = Play.Get<Animator>("Gun1");
        // Gun1's Animator runs only while fireBTN is held down.
        Assert.False(gun.enabled);
        Play.Do("hold fireBTN");
        Assert.True(gun.enabled);
        Play.Do("release fireBTN");
        Assert.False(gun.enabled);
    }

    [Fact]
    public void The_aim_sits_over_the_enemy_under_the_ray_else_the_first_visible_target_else_off_screen()
    {
        Play.Level();
        Camera cam = Camera.main;
        // At start, the aim's localPosition is the screen point of Tank2's EnemyTank child with z
        // dropped, so the aim is placed in screen pixels.
        Vector3 p = cam.WorldToScreenPoint(Play.Obj("Tank2").transform.Find("EnemyTank").position);
        Transform aim = Play.Obj("Aim").transform;
        Assert.Equal(new Vector3(p.x, p.y, 0), aim.localPosition);
        Play.Do("wait 2");
        Assert.True(aim.localScale.x >= 1);   // shrinks on a lock but stays visible
        Play.Do("hold D", "wait 1", "release D");
        // After turning right with D for a second, the aim follows Tank1's follow point, 2 pixels
        // right of its screen x.
        p = cam.WorldToScreenPoint(Play.Obj("Tank1").transform.Find("follow").position);
        Assert.Equal(p.x + 2, aim.localPosition.x, 0);
        // After the mouse drag no target is picked, and the aim is parked at (-60000, -10000), far
        // off screen.
        Play.Do("mouse 0 300 down", "mouse 900 300 down", "mouse 900 300 up");
        Assert.Equal(new Vector3(-60000, -10000, 0), aim.localPosition);
    }

    [Fact]
    public void A_kill_pays_out_counts_on_the_hud_and_the_wreck_is_blackened_and_removed()
    {
        // With gun damage 50, one Space shot and a second of waiting take Tank2 to 0.
        Play.Level("LevelScene2", () => PreferenceManager.setAirGunDamage(0, 50));
        Play.Do("key Space", "wait 1");
        HealthController h = Health("Tank2");
        Assert.Equal(0, h.health);
        // The kill pays 700 cash and 2 coins into the current counters.
        Assert.Equal(700, Constants.currentCash);
        Assert.Equal(2, Constants.currentCoin);
        // The wreck's material turns fully transparent black, and its Animator gets a Death
        // parameter.
        Assert.Equal(new Color(0, 0, 0, 0), h.GetComponent<Renderer>().material.color);
        Assert.Contains(In<Animator>("Tank2").Parameters, p => p.Key == "Death");
        // One kill of four makes the kill text read 1/4 and sets the kill bar's x scale to 1/4 =
        // 0.25. The level complete panel stays hidden while enemies remain.
        Assert.Equal("1/4", Play.Get<TextMesh>("killText").text);
        Assert.Equal(0.25f, Play.Obj("killBar").transform.localScale.x);
        Assert.False(Play.Obj("levelCompletePanel").activeSelf);
        Play.Do("wait 3");
        // Three seconds later Tank2 is gone from the scene.
        Assert.Null(Play.Obj("Tank2"));
    }

    [Fact]
    public void The_last_enemy_completes_the_level_once_banks_the_rewards_and_returns_to_the_menu()
    {
        Play.Level("LevelScene2", () => { Constants.Selected_Level = 2; PlayerPrefs.SetInt("PLAYER_CASH", 100); });
        // Each of the four enemies takes 1000 damage at once.
        foreach (string e in new[] { "Tank1", "Tank2", "Bot1", "SAM" }) Health(e).getHitWithDamage(1000);
        Play.Do("wait 0.3");
        Assert.True(Play.Obj("levelCompletePanel").activeSelf);
        Assert.Equal("4/4", Play.Get<TextMesh>("killText").text);
        // Banked cash is the starting 100 plus 700 per kill: 100 + 4 × 700 = 2900.
        Assert.Equal(100 + 4 * 700, Constants.getPlayerCash());
        Assert.Equal(6, Constants.getPlayerCoins());
        // The latest level and the tutorial track both take the selected level, 2.
        Assert.Equal(2, PreferenceManager.latestLevel);
        Assert.Equal(2, Tank3DMenuTutorialManager.GetTutorialLevelTrack());
        Assert.Equal(280, PlayerPrefs.GetInt("XP", 0));
        Assert.True(Constants.ShouldShowLevelUp);   // level 1 to 3
        Assert.Equal(4, Constants.CachedServerData_GangBO.killPoints);
        Assert.False(Tank3DMenuTutorialManager.IsPrePlayTutorialDone());
        // Calling lvlComplete and gameOver again afterwards leaves the banked cash at 2900 and the
        // game over panel hidden, so the rewards are paid once.
        Play.Obj("HUDCamera").GetComponent<HudScript>().lvlComplete();
        Play.Obj("HUDCamera").GetComponent<HudScript>().gameOver();
        Assert.Equal(100 + 4 * 700, Constants.getPlayerCash());
        Assert.False(Play.Obj("gameOverPanel").activeSelf);
        Play.Do("wait 3");
        // Three seconds after completion the menu scene is loaded.
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void The_players_death_ends_the_level_as_game_over()
    {
        Play.Level();
        Health("PlayerTank").getHitWithDamage(40);
        Play.Do("wait 0.1");
        // 40 damage leaves the health bar's x scale at 0.6, which is 60 of 100.
        Assert.Equal(0.6f, Play.Obj("healthBar").transform.localScale.x, 3);
        // The next 60 damage empties health. Game over shows instead of level complete, and the
        // latest level stays 0.
        Health("PlayerTank").getHitWithDamage(60);
        Play.Do("wait 0.3");
        Assert.True(Play.Obj("gameOverPanel").activeSelf);
        Assert.False(Play.Obj("levelCompletePanel").activeSelf);
        Assert.Equal(0, PreferenceManager.latestLevel);
        Play.Do("wait 3");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void The_tutorial_level_is_not_won_at_its_first_kill_and_marks_the_pre_play_tutorial_done()
    {
        Play.Level("LevelScene1");
        Health("Robot1").getHitWithDamage(1000);
        Play.Do("wait 0.3");
        // LevelScene1 has three robots, so one kill shows 1/3 without completing the level.
        Assert.Equal("1/3", Play.Get<TextMesh>("killText").text);
        Assert.False(Play.Obj("levelCompletePanel").activeSelf);
        Health("Robot2").getHitWithDamage(1000);
        Health("Robot3").getHitWithDamage(1000);
        Play.Do("wait 0.3");
        // Only the third kill completes the level and marks the pre-play tutorial done.
        Assert.True(Play.Obj("levelCompletePanel").activeSelf);
        Assert.True(Tank3DMenuTutorialManager.IsPrePlayTutorialDone());
    }

    [Fact]
    public void A_dead_unit_ignores_further_hits()
    {
        Play.Level();
        HealthController h = Health("Tank2");
        h.getHitWithDamage(1000);
        h.getHitWithDamage(1000);
        Play.Do("wait 0.3");
        // -900 is 100 - 1000 from the first hit alone, so the second hit changed nothing. Cash is
        // paid once and only one explosion exists.
        Assert.Equal(-900, h.health);
        Assert.Equal(700, Constants.currentCash);
        Assert.Equal(1, Count<explosionScript>());
    }

    [Fact]
    public void An_enemy_tank_closes_in_on_the_player_turns_its_turret_and_fires()
    {
        Play.Level();
        // Tank1 and Bot1 are switched off so only Tank2 moves and fires.
        Play.Obj("Tank1").SetActive(false);
        Play.Obj("Bot1").SetActive(false);
        EnemyTankAI ai = In<EnemyTankAI>("Tank2");
        ai.transform.position += new Vector3(40, 0, 0);   // the body has driven off its holder
        // Horizontal distance from Tank2's body to the world origin, taken after the shift of 40
        // along x.
        float d = Flat(ai.transform.position, Vector3.zero);
        Play.Do("wait 7");
        // Within 7 s the tank has closed in by more than 10 units and has damaged the player.
        Assert.True(Flat(ai.transform.position, Vector3.zero) < d - 10);
        Assert.True(Health("PlayerTank").health < 100);
    }

    [Fact]
    public void Enemy_tanks_pick_their_next_point_on_the_ring_by_pattern()
    {
        Play.Level("LevelScene3");
        // Tank1 alternates between an index and its mirror: 7, 1, 6, where 7 - 0 = 7 and 7 - 1 =
        // 6. Tank3 walks the points in order: 0, 1, 2.
        EnemyTankAI zigzag = In<EnemyTankAI>("Tank1"), circle = In<EnemyTankAI>("Tank3");
        zigzag.enforceTPath = false;                   // off its enforced path
        Assert.Equal(7, zigzag.TargetPositionIndex);   // 0 mirrored
        Assert.Equal(0, circle.TargetPositionIndex);
        zigzag.StoppingDistance = circle.StoppingDistance = 1000;   // every point counts as reached
        Play.Do("wait 0.02");
        Assert.Equal(1, zigzag.TargetPositionIndex);
        Assert.Equal(1, circle.TargetPositionIndex);
        Play.Do("wait 0.02");
        Assert.Equal(6, zigzag.TargetPositionIndex);
        Assert.Equal(2, circle.TargetPositionIndex);

        // Raised 10 off the ground, the player leaves no ring point within 6 of the NavMesh: the random tank gives up.
        EnemyTankAI random = In<EnemyTankAI>("Tank2");
        random.StoppingDistance = 1000;
        random.RefreshTargetsTime = 0;
        Play.Get<Rigidbody>("PlayerTank").isKinematic = true;
        Play.Obj("PlayerTank").transform.position += Vector3.up * 10;
        Play.Do("wait 0.1");
        Assert.Equal(0, random.TargetPositionIndex);
    }

    [Fact]
    public void One_enemy_tank_follows_its_enforced_path_and_another_hides_at_a_safe_point()
    {
        Play.Level();
        EnemyTankAI ai = In<EnemyTankAI>("Tank1"), hider = In<EnemyTankAI>("Tank2");
        NavMeshAgent agent = ai.GetComponent<NavMeshAgent>();
        // Tank1's agent heads first for EnforcedPoint1 and after 1.5 s for EnforcedPoint2, so it
        // walks its enforced path in order.
        Assert.Equal(Flat(ai.transform.position, Play.Pos("EnforcedPoint1")), agent.remainingDistance, 2);
        Play.Do("wait 1.5");
        Assert.Equal(Flat(ai.transform.position, Play.Pos("EnforcedPoint2")), agent.remainingDistance, 2);

        // Tank2 starts with Hide set. Once it reaches its point, Hide clears and its agent's
        // destination becomes SafePoint1.
        Assert.True(hider.Hide);
        hider.StoppingDistance = 1000;   // its ring point counts as reached
        Play.Do("wait 0.02");
        Assert.False(hider.Hide);
        Assert.Equal(Flat(hider.transform.position, Play.Pos("SafePoint1")), hider.GetComponent<NavMeshAgent>().remainingDistance, 2);
    }

    [Fact]
    public void A_bot_hurt_below_its_help_threshold_calls_the_bots_of_its_help_batch()
    {
        Play.Level("LevelScene9");
        NavMeshAgent helper = Play.Get<NavMeshAgent>("Bot2");
        Health("Bot1").getHitWithDamage(40);
        // A hit of 40 leaves Bot2's destination elsewhere. A further 20, 60 in all, crosses Bot1's
        // help threshold and sends Bot2 toward the player.
        Assert.NotEqual(Flat(Play.Pos("Bot2"), Play.Pos("PlayerTank")), helper.remainingDistance, 2);
        Health("Bot1").getHitWithDamage(20);
        Assert.Equal(Flat(Play.Pos("Bot2"), Play.Pos("PlayerTank")), helper.remainingDistance, 2);
    }

    [Fact]
    public void The_hover_ship_fires_only_with_the_player_in_range()
    {
        Play.Level();
        Transform muzzle = Play.Obj("HoverShip").transform.Find("Muzzle");
        // After a second with the player away, the ship's muzzle has no child, so it has not
        // fired.
        Play.Do("wait 1");
        Assert.Equal(0, muzzle.childCount);
        Play.Obj("PlayerTank").transform.position = new Vector3(-16, 0, 36);   // in range, ahead of the ship
        Play.Do("wait 0.1");
        Assert.Equal(1, muzzle.childCount);   // its launch smoke
        Transform shot = Object.FindObjectOfType<RocketScript>().transform;
        // Closing in by more than 5 units in 0.1 s means the shot flies at over 50 units per
        // second.
        float d = Vector3.Distance(shot.position, Play.Pos("PlayerTank"));
        Play.Do("wait 0.1");
        Assert.True(Vector3.Distance(shot.position, Play.Pos("PlayerTank")) < d - 5);   // it flies at the player
    }

    [Fact]
    public void The_patroller_walks_the_paths_points_and_the_npc_walks_to_the_clicked_point()
    {
        Play.Level();
        Play.Do("wait 3");
        Transform patrol = Play.Obj("Patroller").transform;
        NavMeshAgent agent = patrol.GetComponent<NavMeshAgent>();
        // The patroller's remaining distance matches its distance to one of Point1 to Point4,
        // within 0.01.
        Assert.Contains(new[] { 1, 2, 3, 4 }, i => System.Math.Abs(Flat(patrol.position, Play.Pos("Point" + i)) - agent.remainingDistance) < 0.01f);

        Vector3 npc = Play.Pos("NPC");
        Play.Do("mouse 640 700 down", "mouse 640 700 up", "wait 1");
        Assert.Equal(npc, Play.Pos("NPC"));   // the sky: nothing within 300
        // A click low on the screen gives a destination. Within 3 s the NPC arrives there, with
        // remaining distance about 0, more than 3 units from where it stood.
        Play.Do("mouse 640 100 down", "mouse 640 100 up", "wait 3");
        Assert.Equal(0, Play.Get<NavMeshAgent>("NPC").remainingDistance, 1);
        Assert.True(Flat(npc, Play.Pos("NPC")) > 3);
    }

    [Fact]
    public void Driving_into_a_shield_pickup_shields_the_tank_and_returns_the_pickup()
    {
        Play.Level("LevelScene1");
        // Driving forward for 1.5 s on LevelScene1 runs into the shield pickup, which is switched
        // off as it is taken.
        Play.Do("hold UpArrow", "wait 1.5", "release UpArrow");
        Assert.False(Play.Obj("PickupSHIELD").activeSelf);
        Assert.True(Play.Get<PowerUpManager>("PlayerTank").Shield.activeSelf);
        // The shielded tank takes 30 damage without losing any health.
        Health("PlayerTank").getHitWithDamage(30);
        Assert.Equal(100, Health("PlayerTank").health);
    }

    [Fact]
    public void Nitro_raises_forward_torque_by_seventy_percent_for_ten_seconds()
    {
        Play.Level();
        TankController tank = Play.Get<TankController>("PlayerTank");
        Play.Obj("PlayerTank").transform.position = Play.Pos("PickupNOS");
        Play.Do("wait 0.1");
        Assert.False(Play.Obj("PickupNOS").activeSelf);
        Assert.True(Play.Obj("NitrousEffect").activeSelf);
        Assert.True(Object.FindObjectOfType<MotionBlur>().enabled);
        // 85000 is 50000 raised by seventy percent: 50000 × 1.7.
        Assert.Equal(85000, tank.forwardTorque);
        Play.Do("wait 5");
        Play.Get<PowerUpManager>("PlayerTank").PowerUpAcquired(Pick.NOS);   // restarts the timer only
        Assert.Equal(85000, tank.forwardTorque);
        // Trace: the pickup is taken at about 0.1 s and retaken at 5.1 s. At 14.9 s torque is
        // still 85000, past the 10.1 s end of the first timer, and by 15.2 s it is back to 50000.
        Play.Do("wait 9.8");
        Assert.Equal(85000, tank.forwardTorque);
        Play.Do("wait 0.3");
        Assert.Equal(50000, tank.forwardTorque);
        // Expiry also switches off the nitrous effect and the motion blur.
        Assert.False(Play.Obj("NitrousEffect").activeSelf);
        Assert.False(Object.FindObjectOfType<MotionBlur>().enabled);
    }

    [Fact]
    public void Health_adds_a_fifth_of_total_health_capped_and_emp_freezes_near_enemy_tanks_for_ten_seconds()
    {
        Play.Level();
        PowerUpManager p = Play.Get<PowerUpManager>("PlayerTank");
        HealthController h = Health("PlayerTank");
        h.health = 50;
        // A fifth of total health 100 is 20. 50 becomes 70, and 90 would become 110 but is capped
        // at 100.
        p.PowerUpAcquired(Pick.HEALTH);
        Assert.Equal(70, h.health);
        h.health = 90;
        p.PowerUpAcquired(Pick.HEALTH);
        Assert.Equal(100, h.health);

        // The EMP pickup holds EnemyTank's agent at speed 0 through 9.9 s, and by 10.1 s its speed
        // is back to 3.5.
        NavMeshAgent agent = Play.Get<NavMeshAgent>("EnemyTank");
        Play.Obj("PlayerTank").transform.position = Play.Pos("PickupEMP");
        Play.Do("wait 0.1");
        Assert.True(Play.Obj("EmpEffect").activeSelf);
        Assert.Equal(0, agent.speed);
        Play.Do("wait 9.8");
        Assert.Equal(0, agent.speed);
        Assert.Equal(100, h.health);   // frozen enemies hold their fire
        Play.Do("wait 0.2");
        Assert.Equal(3.5f, agent.speed);
    }

    [Fact]
    public void Unpicked_pickups_age_out_after_twenty_seconds_and_the_shield_flickers_out()
    {
        Play.Level();
        PowerUpSpawner spawner = PowerUpSpawner.GetInstance();
        PickUpItem rockets = Play.Get<PickUpItem>("PickupROCKETS");
        // Reclaiming the same pickup twice is accepted and leaves it inactive.
        spawner.Reclaim(rockets);
        spawner.Reclaim(rockets);
        Assert.False(rockets.gameObject.activeSelf);
        HealthController h = Health("PlayerTank");
        Play.Obj("PlayerTank").transform.position = Play.Pos("PickupSHIELD");
        // Timeline from the shield pickup: the shield is still active at 8.5 s and off at 9.5 s,
        // together with the shield object.
        Play.Do("wait 8.5");
        Assert.True(h.IsShieldActive);
        Play.Do("wait 1");                           // 9 s with its flicker
        Assert.False(h.IsShieldActive);
        Assert.False(Play.Get<PowerUpManager>("PlayerTank").Shield.activeSelf);
        // The NOS pickup is still out at 18.5 s and gone at 20 s, so an untaken pickup ages out
        // after about 20 s.
        Play.Do("wait 9");
        Assert.True(Play.Obj("PickupNOS").activeSelf);
        Play.Do("wait 1.5");
        Assert.False(Play.Obj("PickupNOS").activeSelf);
    }
}
