// Level scenery: SAM site, barrels, gameplay tutorial, HUD and camera buttons, sound, scenery and effects.
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;
using Sound = Tank3DSoundManager.Sound;
using Tut = Tank3DGamePlayTutorial;

public class SceneryTutorialTests
{
    // Runs frames until done() holds, at most max seconds.
    static void Until(System.Func<bool> done, float max)
    {
        // Steps 0.02 s frames, and the assert after the loop fails the test when max passes before
        // the condition holds.
        for (float t = 0; t < max && !done(); t += 0.02f) Play.Do("wait 0.02");
        Assert.True(done());
    }

    /// <summary>
    /// Line breaks in the tutorial text become spaces, so prompts can be matched as one line.
    /// </summary>
    static string Text => Play.Get<TextMesh>("TutorialText").text.Replace("\n", " ");
    static bool Says(string start) => Text.StartsWith(start);
    static Tank3DSAMCannon Cannon(int i) => Play.Get<Tank3DSAMCannon>("Cannon" + i);
    /// <summary>
    /// Counts objects by name, as spawned effects carry the "(Clone)" suffix.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    // Fires until the robot's health is gone.
    static void Kill(string robot)
    {
        HealthController h = Play.Obj(robot).GetComponentInChildren<HealthController>();
        // Up to 30 shots, 0.1 s apart, before the assert gives up.
        for (int i = 0; i < 30 && h.health > 0; i++) Play.Do("click fireBTN", "wait 0.1");
        Assert.True(h.health <= 0);
    }

    /// <summary>
    /// Reads a private instance field by reflection; a wrong name yields a null FieldInfo and the
    /// call throws.
    /// </summary>
    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);

    [Fact]
    public void Driving_into_the_SAM_site_starts_a_cannon_cycle_that_hands_over_to_its_sibling()
    {
        Play.Level();
        // Turns right for a second, then drives forward until the tank is inside the SAM trigger
        // and the first cannon wakes.
        Play.Do("hold RightArrow", "wait 1", "release RightArrow", "hold UpArrow");
        Until(() => Cannon(1).enabled, 15);
        Play.Do("release UpArrow", "wait 0.1");
        Transform barrel = Play.Obj("Cannon1").transform.Find("Barrel"), rocket = GameObject.Find("Rocket(Clone)").transform;
        // The barrel drops below its rest height as the rocket leaves.
        Assert.True(barrel.localPosition.y < 0);                 // recoil
        float y = rocket.position.y;
        Play.Do("wait 0.5");
        Assert.True(rocket.position.y > y + 5);                  // climbing
        GameObject disc = Play.Obj("WarningDisc");
        Until(() => disc.activeSelf, 3);
        Vector3 p = Play.Obj("PlayerTank").transform.position;
        // The warning disc lands under the tank, within 0.5 in x and z.
        Assert.True(Mathf.Abs(disc.transform.position.x - p.x) < 0.5f && Mathf.Abs(disc.transform.position.z - p.z) < 0.5f);
        // By then the recoil has returned the barrel to rest.
        Assert.Equal(0, barrel.localPosition.y, 3);
        Until(() => !disc.activeSelf, 4);
        // Once the disc goes, cannon 1 stays enabled but stops firing and cannon 2 is still idle.
        Assert.True(Cannon(1).enabled && !Cannon(1).IsFiring && !Cannon(2).enabled);
        Play.Do("wait 3");
        // Three seconds later the cycle has passed to cannon 2 and cannon 1 is disabled.
        Assert.True(Cannon(2).enabled && Cannon(2).IsFiring && !Cannon(1).enabled);
    }

    [Fact]
    public void Leaving_the_SAM_trigger_stops_only_the_first_cannon_and_a_dead_SAM_hides_its_cannons_after_the_dive()
    {
        Play.Level();
        Transform tank = Play.Obj("PlayerTank").transform;
        // Teleports the tank straight into the trigger, then out again, with no driving.
        tank.position = new Vector3(40, 0, 40);
        Play.Do("wait 0.1");
        Assert.True(Cannon(1).enabled && Cannon(1).IsFiring);
        tank.position = Vector3.zero;
        Play.Do("wait 0.1");
        Assert.False(Cannon(1).enabled);
        // Leaving disables cannon 1 but lets its current cycle run on.
        Assert.True(Cannon(1).IsFiring);                          // the cycle goes on
        Play.Do("send SAM getHitWithDamage 200", "wait 1");
        // Right after the kill the cannons stay visible for the dive while the range collider is
        // already off.
        Assert.True(Play.Obj("Cannon1").activeSelf && !Play.Get<Collider>("SAMRange").enabled);
        Until(() => !Play.Obj("Cannon1").activeSelf, 4);
        Assert.False(Cannon(1).IsFiring);
        // Cannon 2 is hidden along with cannon 1.
        Assert.False(Play.Obj("Cannon2").activeSelf);
        Play.Do("wait 3.1");
        Assert.False(Cannon(2).enabled);                          // no hand-over from a hidden cannon
    }

    [Fact]
    public void A_rocket_hitting_a_barrel_sets_off_the_group_one_by_one()
    {
        Play.Level();
        // The muzzle turns level toward the group; the rocket flies at its height into the barrel in its way.
        Transform muzzle = Play.Obj("TankTurret").transform.Find("Muzzle");
        Vector3 barrel = Play.Obj("Barrel1").transform.position;
        // The target keeps the muzzle's height, so the aim stays level.
        muzzle.LookAt(new Vector3(barrel.x, muzzle.position.y, barrel.z));
        Play.Do("click fireBTN");
        // The first barrel goes up within a second of the shot.
        Until(() => Count("BarrelExplosion(Clone)") == 1, 1);
        Assert.Equal(1, Count("Explosion(Clone)"));                // the rocket's own blast
        Play.Do("wait 0.1");
        // Each further barrel follows about 0.1 s after the one before.
        Assert.Equal(2, Count("BarrelExplosion(Clone)"));
        Play.Do("wait 0.1");
        Assert.Equal(3, Count("BarrelExplosion(Clone)"));
        Play.Do("wait 0.3");
        for (int i = 1; i <= 3; i++)
            Assert.True(Play.Obj("Barrel" + i).transform.position.y > 0.5f && !Play.Get<Explosive>("Barrel" + i).enabled);
        Play.Do("wait 0.8");
        // After 0.8 s more every explosion effect has removed itself.
        Assert.Equal(0, Count("Explosion(Clone)") + Count("BarrelExplosion(Clone)"));   // effects end after their time
    }

    [Fact]
    public void Each_barrel_explodes_once_however_often_the_group_is_set_off()
    {
        Play.Level();
        Assert.Equal(0, Count("BarrelExplosion(Clone)"));          // resting on the ground sets nothing off
        ExplosionManager m = Play.Get<ExplosionManager>("Barrels");
        // The second call comes 0.1 s after the first, while the chain is still running, and still
        // only three barrels explode.
        m.AnimateExplosion();
        Play.Do("wait 0.1");
        m.AnimateExplosion();
        Play.Do("wait 0.3");
        Assert.Equal(3, Count("BarrelExplosion(Clone)"));
    }

    [Fact]
    public void The_gameplay_tutorial_steps_the_player_through_three_robots()
    {
        Play.Fresh("LevelScene1");
        // The arrow trail's transforms, read before any frame runs.
        Transform[] arrows = Play.Get<Tank3DAnimator>("ArrowAnimator").Arrows;
        Play.Do("wait 0.6");
        // By 0.6 s the second arrow shows and the third does not yet.
        Assert.True(arrows[1].gameObject.activeSelf && !arrows[2].gameObject.activeSelf);
        Play.Do("wait 2.6");
        Assert.Equal("Use Joystick to maneuvre robot along the arrow trail", Text);
        // While the joystick prompt is up, all turret rotation is halted.
        Assert.True(Tut.HaltRotation && Tut.HaltLeftRotation && Tut.HaltRightRotation);

        Play.Do("hold UpArrow");
        Until(() => Says("You"), 3);                               // the shield's prompt
        Until(() => Says("Swipe across screen and HOLD"), 3);
        Play.Do("release UpArrow");
        // The swipe prompt halts driving and left turns but frees right turns, so only the first
        // swipe direction works.
        Assert.True(Tut.HaltMovement && Tut.HaltLeftRotation && !Tut.HaltRightRotation && !Tut.HaltRotation);

        // Drags 300 px to the right and lets go.
        Play.Do("mouse 600 300 down", "mouse 900 300 down", "mouse 900 300 up");
        Until(() => Says("Hit fire button after aiming"), 1);
        Kill("Robot1");
        Until(() => Says("Great! now try targeting farther enemy robots by swiping left"), 5);
        // The fire button is hidden while the swipe-left prompt is up.
        Assert.False(Play.Obj("fireBTN").activeSelf);
        Play.Do("key Space");                                      // a shot still flies as the lock-on looks for robot 2

        // Drags 450 px to the left.
        Play.Do("mouse 900 300 down", "mouse 450 300 down", "mouse 450 300 up");
        Until(() => Says("Aim and hit fire button"), 1);
        Assert.True(Play.Obj("ZoomButton").activeSelf && Play.Obj("fireBTN").activeSelf);
        Play.Do("click ZoomButton");
        // Zoom narrows the field of view to 30.
        Assert.Equal(30, Object.FindObjectOfType<Camera>().fieldOfView);
        // Analytics records the steps reached so far as one colon-separated path.
        Assert.Contains("Welcome:Play:Battle:Joystick:FireTank1:Zoom", GameAnalytics.Events);
        Kill("Robot2");
        Until(() => Says("Great Soldier! Now Eliminate the remaining robot"), 3);
        // The last prompt frees movement and rotation for the player.
        Assert.False(Tut.HaltMovement || Tut.HaltRotation);
        Play.Do("click ZoomButton", "click ZoomButton", "wait 0.5");   // later zooms leave the last step as it is
        Assert.False(Tut.HaltMovement);
        Assert.True(Says("Great Soldier!"));

        // Holds D for 3.7 s to bring the third robot into the turret's range.
        Play.Do("hold D", "wait 3.7", "release D");
        Kill("Robot3");
        Until(() => !Play.Obj("TutorialPanel").activeSelf, 5);
        // The last path adds both later kills and the result step.
        Assert.Equal("Welcome:Play:Battle:Joystick:FireTank1:Zoom:FireTank2:FireTank3:Result", GameAnalytics.Events.Last(e => e.StartsWith("Welcome")));
    }

    [Fact]
    public void Tutorial_prompts_replace_each_other_an_early_encounter_skips_the_aiming_and_leaving_frees_the_controls()
    {
        Play.Fresh("LevelScene1");
        Transform tank = Play.Obj("PlayerTank").transform;
        Play.Do("wait 2.1");
        // Past 2.1 s, the tank is teleported onto the shield, skipping the arrow trail.
        tank.position = new Vector3(0, 0, 3);                      // onto the shield
        Play.Do("wait 0.1");
        Assert.True(Says("You"));
        // Jumping to the first robot skips the swipe prompt and goes straight to aiming.
        tank.position = new Vector3(0, 0, 30);                     // encounter 1 with robot 1 alive
        Play.Do("wait 2");
        Assert.Equal("Aim and hit fire button to eliminate enemy robot", Text);
        // Firing is allowed and right turns are free, while general rotation is still halted.
        Assert.True(Play.Obj("fireBTN").activeSelf && !Tut.HaltRightRotation && Tut.HaltRotation);

        LocaleSelectionManager.SetLocale(0);
        // Loading another level must clear every tutorial halt; the 100 px drag then turns the
        // turret by 20 degrees.
        Play.Do("load LevelScene2", "mouse 600 0 down", "mouse 700 0 down");
        Assert.False(Tut.HaltMovement || Tut.HaltTurning || Tut.HaltRotation || Tut.HaltLeftRotation || Tut.HaltRightRotation);
        // 100 px gives 20 degrees, 5 px per degree, which is the scale the next test's traces use.
        Assert.Equal(20, Play.Obj("TankTurret").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void Turret_drags_honour_the_halts_and_the_monitor_learns_left_before_right()
    {
        Play.Fresh("LevelScene1");                                 // the tutorial halts every turn at its start
        Transform turret = Play.Obj("TankTurret").transform;
        Tank3DTurretRotationMonitor mon = Play.Get<Tank3DTurretRotationMonitor>("TurretMonitor");
        // The monitor is switched on by hand to watch the drags.
        mon.gameObject.SetActive(true);
        int learned = 0;
        Tank3DTurretRotationMonitor.OnLeftDone = () => learned = 1;
        Tank3DTurretRotationMonitor.OnRightDone = () => learned = 2;
        // With all rotation halted, none of these drags turns the turret.
        Play.Do("mouse 600 0 down", "mouse 700 0 down", "mouse 500 0 down");
        Tut.HaltRotation = false;
        Play.Do("mouse 600 0 down", "mouse 400 0 down");         // each side's own halt still holds
        Assert.Equal(0, turret.eulerAngles.y, 1);
        Tut.HaltRightRotation = false;
        Play.Do("mouse 550 0 down", "mouse 500 0 down");         // +30 turns; -10 is refused
        Assert.Equal(30, turret.eulerAngles.y, 1);
        Assert.Equal(0, Field<float>(mon, "Right"));              // right counts only once left is learned
        Tut.HaltLeftRotation = false;
        Play.Do("mouse 425 0 down", "mouse 405 0 down");         // -15 - 4: not yet past -20
        // 30 - 15 - 4 = 11 degrees, and the -19 degrees of left turning so far is short of the -20
        // needed.
        Assert.Equal(11, turret.eulerAngles.y, 1);
        Assert.False(Field<bool>(mon, "IsLeftDone"));
        Play.Do("mouse 395 0 down", "mouse 495 0 down");         // -2 learns left; +20 is not past 20
        Assert.True(Field<bool>(mon, "IsLeftDone"));
        Assert.False(Field<bool>(mon, "IsRightDone"));
        Assert.Equal(1, learned);
        // +5 px adds 1 degree, making 21 past 20, so right is learned and its callback runs.
        Play.Do("mouse 500 0 down");
        Assert.True(Field<bool>(mon, "IsRightDone"));
        Assert.Equal(2, learned);
    }

    [Fact]
    public void HUD_buttons_zoom_reset_and_move_the_follow_camera()
    {
        Play.Level();
        var zooms = new System.Collections.Generic.List<bool>();
        // Records each zoom change as it is reported.
        CameraEffects.OnZoomChanged += zooms.Add;
        Camera lens = Object.FindObjectOfType<Camera>();
        Play.Do("click ZoomButton");
        Assert.Equal(30, lens.fieldOfView);
        Play.Do("click ZoomButton");
        Assert.Equal(60, lens.fieldOfView);
        // Zoom toggles between 30 and 60, reporting true on entry and false on exit.
        Assert.Equal(new[] { true, false }, zooms);

        // One distance step down, then a net two height steps up.
        Play.Do("click decD", "click incH", "click incH", "click incH", "click decH");
        Assert.Equal("dist: 9.9", Play.Get<UILabel>("DistanceLabel").text);
        Assert.Equal("height: 5.2", Play.Get<UILabel>("HeightLabel").text);
        Transform cam = Play.Obj("MainCamera").transform, pivot = Play.Obj("PlayerTank").transform.Find("CameraPivot");
        // The camera sits 9.9 from a point 5.2 above the pivot.
        Assert.Equal(9.9f, Vector3.Distance(cam.position, pivot.position + Vector3.up * 5.2f), 2);

        // Reset leaves the level for the main menu.
        Play.Do("click ResetButton");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void Firing_plays_through_the_sound_manager_and_nothing_plays_with_sounds_off()
    {
        Play.Level();
        Play.Do("click fireBTN");
        Assert.Equal(1, Object.FindObjectOfType<Tank3DSoundManager>().TankFire.PlayCount);
        // Turns sounds off from the menu, then fires and takes a hit in a freshly loaded level.
        Play.Do("load MainMenu", "send MainMenu OnSoundsPressed", "load LevelScene2", "click fireBTN", "send PlayerTank getHitWithDamage 10.5");
        Tank3DSoundManager sm = Object.FindObjectOfType<Tank3DSoundManager>();
        // The off setting carries across scenes, so neither the fire nor the hit plays.
        Assert.Equal(0, sm.TankFire.PlayCount + sm.HitExplosion.PlayCount);
    }

    [Fact]
    public void Each_sound_plays_on_its_own_source()
    {
        Play.Level();
        Tank3DSoundManager sm = Object.FindObjectOfType<Tank3DSoundManager>();
        foreach (Sound s in System.Enum.GetValues(typeof(Sound))) sm.Play(s);
        // Extra requests for sounds that are already playing do not start them again.
        sm.Play(Sound.GunFire);
        sm.Play(Sound.TankMove);
        Play.Do("wait 0.5");
        foreach (Sound s in System.Enum.GetValues(typeof(Sound)))
            Assert.Equal(1, ((AudioSource)typeof(Tank3DSoundManager).GetField(s.ToString()).GetValue(sm)).PlayCount);
        Assert.True(sm.GunFire.loop && sm.GunFire.isPlaying);
        sm.Stop(Sound.GunFire);
        // Stop clears the loop as well as halting the sound.
        Assert.False(sm.GunFire.loop || sm.GunFire.isPlaying);
        Play.Do("wait 3");
        // Garage plays again on its own within 3 s.
        Assert.Equal(2, sm.Garage.PlayCount);
    }

    [Fact]
    public void Scenery_moves_and_effects_clean_up_after_themselves()
    {
        Play.Level();
        Play.Do("send PlayerTank getHitWithDamage 10.5", "send Soldier1 setAnimState 11", "send Soldier2 setAnimState 4", "send Soldier2 setAnimState 11", "send HoverShip getHitWithDamage 200", "click fireBTN");
        Assert.True(Play.Get<TankParticleEffectsController>("PlayerTank")._ParticleSystem.isPlaying);
        Assert.Equal(SoldierAnimScript.A_DEATHSTANDING, Play.Get<Animator>("Soldier1").GetInteger("Anim"));
        Assert.Equal(SoldierAnimScript.A_DEATHSITTING, Play.Get<Animator>("Soldier2").GetInteger("Anim"));
        Transform heli = Play.Obj("Helicopter").transform, chute = Play.Obj("Parachute").transform, board = Play.Obj("Billboard").transform, ship = Play.Obj("HoverShip").transform;
        TrailRenderer trail = Play.Get<TrailRenderer>("Trail");
        // Toggling the trail off and on resets its time to 0.
        trail.gameObject.SetActive(false);
        trail.gameObject.SetActive(true);
        Assert.Equal(0, trail.time);
        Play.Do("wait 0.9");
        // Within 0.9 s the trail grows back to 5.
        Assert.Equal(5, trail.time);
        // The parachute tips forward to 345 degrees.
        Assert.Equal(345, chute.eulerAngles.x, 0);
        Assert.True(board.localPosition.y > 6.5f);
        // The smoke stack stops emitting and will destroy itself.
        Assert.False(Play.Get<ParticleEmitter>("SmokeStack").emit);
        Assert.True(Play.Get<ParticleAnimator>("SmokeStack").autodestruct);
        // A spawned smoke stops emitting first and is gone 0.2 s later.
        Assert.False(GameObject.Find("Smoke(Clone)").GetComponent<ParticleEmitter>().emit);
        Play.Do("wait 0.2");
        Assert.Equal(0, Count("Smoke(Clone)"));
        Play.Do("wait 1");
        Assert.True(chute.eulerAngles.x > 355);                   // rocked back
        Assert.True(board.localPosition.y > 7.5f);
        Assert.InRange(Vector3.Distance(ship.position, new Vector3(-40, 3, 90)), 0.5f, 10);   // a dead ship ends its move
        // The helicopter reaches a point 300 from the player at its own height, then heads for another.
        Until(() => heli.forward.z < 0.9f, 3);
        // The helicopter turns on reaching the point 300 ahead of the player at its own height of
        // 30.
        Assert.True(Vector3.Distance(heli.position, new Vector3(0, 30, 300)) < 22);
        Vector3 p = Play.Obj("PlayerTank").transform.position;
        // Its new heading points at one of the four points 300 away from the player along x or z,
        // within a degree.
        Assert.Contains(new[] { -300, 300 }, d => Vector3.Angle(heli.forward, new Vector3(p.x + d, 30, p.z) - heli.position) < 1 || Vector3.Angle(heli.forward, new Vector3(p.x, 30, p.z + d) - heli.position) < 1);
        // The dead hover ship is removed within two seconds.
        Until(() => Play.Obj("HoverShip") == null, 2);
    }
}
