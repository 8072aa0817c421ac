// The level scenes: the tutorial level (LevelScene1) and the combat levels.
using UnityEngine;
using Pick = PickUpItem.PickUpItemEnumeration;

public static partial class Scenes
{
    // The level being built: its prefabs and the HUD panel that holds the enemies' health bars and the Aim sprite.
    static GameObject explosion, smoke, rocket, bullet;
    /// <summary>
    /// Bar parents every health bar under this panel, so any Bar call must come after LevelBase has
    /// set it for the scene being built; the field is static and would otherwise still hold the
    /// previous level's panel.
    /// </summary>
    static Transform hud;

    static void TutorialLevel()
    {
        // LevelBase has to run first: it sets the explosion prefab that Robot's HealthController
        // takes and the hud panel that Robot's Bar call uses.
        Transform hudCam = LevelBase();
        Tank3DGamePlayTutorial t = Add<Tank3DGamePlayTutorial>(Obj("Tutorial", hudCam));
        // Tank1 and Tank2 are holders whose child collider the aim ray hits; Tank3 carries its HealthController.
        t.Tank1 = Robot(1, new Vector3(20, 1, 20));
        t.Tank2 = Robot(2, new Vector3(-30, 1, 60));
        t.Tank3 = Robot(3, new Vector3(10, 1, 90)).Find("EnemyTank");
        // Encounter triggers sit on the x = 0 line at z 10, 30, 50 and 70, each a trigger sphere
        // of radius 3.
        t.TankEncounter0 = Encounter(0, 10);
        t.TankEncounter1 = Encounter(1, 30);
        t.TankEncounter2 = Encounter(2, 50);
        t.TankEncounter3 = Encounter(3, 70);
        // An inactive object gets no trigger events, so this encounter cannot fire until something
        // turns it back on.
        t.TankEncounter2.gameObject.SetActive(false);
        t.TurretMonitor = Add<Tank3DTurretRotationMonitor>(Obj("TurretMonitor", t.transform));
        t.TurretMonitor.gameObject.SetActive(false);
        t.TutorialPanel = Obj("TutorialPanel", t.transform).transform;
        t.TutorialText = Add<TextMesh>(Obj("TutorialText", t.TutorialPanel));
        // The HUD's own buttons; the tutorial's FireButton and ZoomButton are hint overlays.
        t.ButtonFire = hudCam.Find("fireBTN");
        t.ButtonZoom = hudCam.Find("ZoomButton");
        t.ZoomButton = Obj("ZoomHint", t.transform).transform;
        // The "Arrows=8" spec makes Fill create eight children, Arrows0 to Arrows7, so the loop
        // below can index 0 to 7; they end up at z 4, 12, 20 and so on up to 4 + 8 * 7 = 60.
        Tank3DAnimator arrows = Fill(Add<Tank3DAnimator>(Obj("ArrowAnimator")), "Arrows=8");
        arrows.ArrowsPerSecond = 4;
        for (int i = 0; i < 8; i++) arrows.Arrows[i].localPosition = new Vector3(0, 0.1f, 4 + 8 * i);
        t.ArrowAnimator = arrows.transform;
        // Fill skips fields that already hold an object, so it must come after the explicit
        // assignments above; it gives every field still empty a new child, and the next line
        // depends on that, since a null entry there would throw.
        Fill(t);
        foreach (Transform h in new[] { t.FireButton, t.ZoomButton, t.Left, t.Right, t.JoystickPressArrow, t.ZoomArrow }) h.gameObject.SetActive(false);
        Pickup(Add<PowerUpSpawner>(Obj("PowerUps")).transform, Pick.SHIELD, new Vector3(0, 1, 5));
    }

    /// <summary>
    /// Scenes.Register calls this with 2 to 16 for the numbered levels, -1 for the contracts scene
    /// and 0 for "LevelScene".
    /// </summary>
    static void CombatLevel(int level)
    {
        LevelBase();
        // Even levels get 2 tanks and odd ones 3; levels above 8 get a second bot. Level 9 gives 3
        // tanks and 2 bots, level 0 gives 2 tanks and 1 bot, and for -1 the C# remainder is -1,
        // not 0, so it counts as odd and gets 3 tanks.
        int tanks = level % 2 == 0 ? 2 : 3, bots = level > 8 ? 2 : 1;
        Transform path = Obj("EnforcedPath").transform;
        EnforcedPoint[] enforced = new EnforcedPoint[3];
        // The three points come out at (-20, 0, 30), (0, 0, 40) and (20, 0, 50), named
        // EnforcedPoint1 to EnforcedPoint3.
        for (int i = 0; i < 3; i++) enforced[i] = Add<EnforcedPoint>(Obj("EnforcedPoint" + (i + 1), path, null, new Vector3(20 * i - 20, 0, 30 + 10 * i)));
        for (int i = 1; i <= tanks; i++)
        {
            // Tanks stand at x -30, 0 and 30 with z 45, 60 and 75.
            EnemyTankAI ai = Enemy("Tank", i, new Vector3(30 * i - 60, 1, 30 + 15 * i));
            // The first tank follows the enforced path; in even levels the second one hides at a safe point.
            if (i == 1) { Set(ai, "enfPoints", enforced); ai.enforceTPath = true; }
            ai.Hide = i == 2 && level % 2 == 0;
        }
        // Bot 1 stands at (-12, 1, 32) and bot 2 at (15, 1, 50).
        for (int i = 1; i <= bots; i++) Enemy("Bot", i, new Vector3(27 * i - 39, 1, 18 * i + 14));
        Add<SafePoints>(Obj("SafePoint1", null, null, new Vector3(-40, 0, 60)));
        Add<SafePoints>(Obj("SafePoint2", null, null, new Vector3(40, 0, 30)));

        // SAM site: the trigger child wakes the first cannon when the player drives in; the cannons take turns.
        GameObject sam = Solid("SAM", null, "SAM", new Vector3(50, 1, 50), Vector3.one * 2);
        // Bar("SAM") puts a slider named "SAMBar" in the HUD panel.
        Add<HealthController>(sam, h => { h.explosionParticle = explosion; h.HealthBarSlider = Bar("SAM"); });
        GameObject range = Obj("SAMRange", sam.transform);
        Add<Tank3DSAMController>(range);
        // The 30-unit trigger sphere sits on the SAMRange child, beside the controller, not on the
        // SAM body.
        Add<SphereCollider>(range, s => { s.isTrigger = true; s.radius = 30; });
        GameObject disc = Obj("WarningDisc", sam.transform);
        Add<Renderer>(disc);
        Add<BlinkScript>(disc, b => b.BlinkTime = 0.25f);
        // The disc blinks every 0.25 s but starts inactive; both cannons get this same transform.
        disc.SetActive(false);
        GameObject fire = Engine.Prefab(Obj("FireEffect"));
        Add<DestroyScript>(fire);
        // The two cannons sit at local x -3 and 3, 2 up, and share the rocket prefab, the fire
        // effect and the warning disc.
        for (int i = 0; i < 2; i++)
        {
            GameObject c = Obj("Cannon" + (i + 1), range.transform, null, new Vector3(6 * i - 3, 2, 0));
            Add<Tank3DSAMCannon>(c, k =>
            {
                // Each cannon starts disabled.
                k.enabled = false;
                k.BulletPrefab = rocket; k.FireEffect = fire; k.Barrel = Obj("Barrel", c.transform); k.WarningDisc = disc.transform;
                k.ShootHeight = 40; k.TimeBetweenFire = 3; k.LaunchSpeed = 20; k.StrikeSpeed = 40;
            });
        }

        Transform spawner = Add<PowerUpSpawner>(Obj("PowerUps")).transform;
        // Casting 0 to 4 to the pickup enum gives one pickup of each of the first five kinds; x
        // runs -12, -6, 6, 12, 18, leaving the middle free. The cast is not checked, so a value
        // the enum lacks still goes through.
        for (int i = 0; i < 5; i++) Pickup(spawner, (Pick)i, new Vector3(i < 2 ? 6 * i - 12 : 6 * i - 6, 1, 15));

        GameObject barrels = Obj("Barrels", null, null, new Vector3(-20, 0, 20));
        Explosive[] ex = new Explosive[3];
        for (int i = 0; i < 3; i++)
        {
            // Barrels sit 1.5 apart, at world x -20, -18.5 and -17, and the same array is handed
            // to the ExplosionManager.
            GameObject b = Obj("Barrel" + (i + 1), barrels.transform, null, new Vector3(1.5f * i, 0, 0));
            Add<Renderer>(b);
            Add<Rigidbody>(b);
            Add<BoxCollider>(b, c => c.size = new Vector3(1.2f, 4, 1.2f));   // up to the height of the player's rockets
            ex[i] = Add<Explosive>(b);
        }
        Add<ExplosionManager>(barrels, m => m.Explosives = ex);
        GameObject blast = Engine.Prefab(Obj("BarrelExplosion"));
        Add<DestroyScript>(blast);
        // The effects manager gets the barrel explosion prefab, which carries its own
        // DestroyScript.
        Add<EffectsManager>(Obj("EffectsManager"), e => e.barrelExplosion = blast);

        GameObject heli = Obj("Helicopter", null, "flying", new Vector3(0, 30, 120));
        Add<Renderer>(heli);
        Obj("follow", heli.transform);
        Add<HelicopterHelper>(heli);

        // Hover ship: wanders, and its AI child fires its gun when the player comes within 80.
        GameObject ship = Obj("HoverShip", null, null, new Vector3(-40, 3, 90));
        Add<Renderer>(ship);
        Add<HealthController>(ship, h => h.explosionParticle = explosion);
        Add<MoveShip>(ship);
        // The muzzle is a child of the ship and ignores collisions with it; it does 5 damage, 2
        // units ahead.
        ShipController gun = Add<ShipController>(ship, s => s.rocket = Muzzle(ship.transform, ship, Vector3.forward * 2, 5));
        // LookRotation of the negated position turns the ship toward the world origin: from (-40,
        // 3, 90) it faces along (40, -3, -90).
        ship.transform.rotation = Quaternion.LookRotation(-ship.transform.position);   // the muzzle turns with it
        Add<AIController>(Obj("AI", ship.transform), a => { a.tankObject = ship; a.isHoverShip = true; a.shipController = gun; a.minTime = 3; a.maxTime = 6; });

        GameObject chute = Obj("Parachute", null, null, new Vector3(20, 25, 60));
        Add<Renderer>(chute);
        Add<ParachuteMovement>(chute);
        GameObject board = Obj("Billboard", null, null, new Vector3(0, 6, 100));
        Renderer br = Add<Renderer>(board);
        Add<BounceObject>(board);
        Add<T4MBillBObjSC>(board, s => { s.Render = br; s.Transf = board.transform; });
        GameObject stack = Obj("SmokeStack", null, null, new Vector3(-25, 0, 70));
        Add<ParticleEmitter>(stack);
        Add<ParticleAnimator>(stack);
        Add<SmokeScript>(stack);
        GameObject trail = Obj("Trail", null, null, new Vector3(25, 2, 25));
        Add<TrailRenderer>(trail);
        Add<TrailRendererHelper>(trail);
        // The two soldiers stand at x -8 and 8 on z 80.
        Soldiers(80);

        // A patroller between the path's points (the path comes first: its Start collects them).
        GameObject route = Obj("EnemyPath", null, null, new Vector3(60, 0, 0));
        Add<EnemyPath>(route);
        // Local corners come out in order (-10, -10), (10, -10), (10, 10), (-10, 10) in x and z, a
        // square loop around x 60.
        for (int i = 0; i < 4; i++) Add<EnemyMovePoint>(Obj("Point" + (i + 1), route.transform, null, new Vector3(i % 3 == 0 ? -10 : 10, 0, i < 2 ? -10 : 10)));
        GameObject patrol = Obj("Patroller", null, null, new Vector3(60, 0, 0));
        Add<Renderer>(patrol);
        Add<NavMeshAgent>(patrol);
        Add<TankAI>(patrol);
        GameObject npc = Obj("NPC", null, null, new Vector3(-6, 0, -6));
        Add<NavMeshAgent>(npc);
        Add<MyNPCScript>(npc);
        // "Flags=12" makes Fill create twelve children, Flags0 to Flags11.
        Fill(Add<EnemyLocaleTagger>(Obj("EnemyFlag", null, null, new Vector3(0, 8, 90))), "Flags=12");
    }

    /// <summary>What every level holds: prefabs, ground, camera, sound, HUD, level controller and the two player
    /// units. Returns the HUDCamera.</summary>
    static Transform LevelBase()
    {
        // The prefab fields are static and shared by every builder in this file, so each level
        // sets them again; explosion must come before Shot and before any HealthController, and
        // smoke and rocket before any Muzzle.
        explosion = Engine.Prefab(Obj("Explosion"));
        Add<explosionScript>(explosion);
        smoke = Engine.Prefab(Obj("Smoke"));
        Add<ParticleEmitter>(smoke);
        Add<ParticleAnimator>(smoke);
        Add<SmokeScript>(smoke);
        Add<DestroyScript>(smoke);
        rocket = Shot("Rocket", 0.3f);
        bullet = Shot("Bullet", 0.1f);
        // Only the bullet is marked as one, and it gets a 2-second timeout.
        bullet.GetComponent<RocketScript>().IsBullet = true;
        Add<DestroyScript>(bullet, d => d.timeOut = 2);
        // The ground box is 1 high and centred at -0.5, so its top face is at y 0.
        Add<BoxCollider>(Obj("Ground", null, null, new Vector3(0, -0.5f, 0)), b => b.size = new Vector3(2000, 1, 2000));

        // The follow moves "MainCamera"; the shake moves its child camera.
        GameObject cam = Obj("MainCamera", null, "MainCamera"), lens = Obj("Camera", cam.transform, "MainCamera");
        Add<Camera>(lens);
        Add<MotionBlur>(lens, b => b.enabled = false);
        Add<CameraEffects>(cam, c => c.myCamera = lens);
        Add<CameraShake>(cam, c => c.camTransform = lens.transform);
        Add<SmoothFollow>(cam);
        Fill(Add<Tank3DSoundManager>(Obj("SoundManager")));

        GameObject hc = Obj("HUDCamera");
        Transform h = hc.transform;
        // One reload sprite is shared by the HUD camera's tempEvent and those of the three buttons
        // below.
        UISprite reload = Add<UISprite>(Obj("ReloadBar", h));
        Set(Add<tempEvent>(hc), "reloadBar", reload);
        foreach (string n in new[] { "fireBTN", "ZoomButton", "ResetButton" }) Set(Add<tempEvent>(Obj(n, h)), "reloadBar", reload);
        // Transform.Find gets the fireBTN child created on the line above.
        Add<FiringButtonController>(h.Find("fireBTN").gameObject);
        foreach (string n in new[] { "decD", "incD", "decH", "incH" }) Add<TempCamEventList>(Obj(n, h));
        Add<tmpCamControl>(Obj("CamLabels", h), c =>
        {
            c.heightLabel = Add<UILabel>(Obj("HeightLabel", c.transform)).gameObject;
            c.distanceLabel = Add<UILabel>(Obj("DistanceLabel", c.transform)).gameObject;
        });
        // Host.Drag drives the single stick with (X, Y) in stick radii, and when no name is given
        // it moves only double-pad sticks whose name starts with "Tank", so TankStick responds but
        // TurretStick needs its name.
        CNJoystick single = Add<CNJoystick>(Obj("SingleJoystick", h));
        GameObject dbl = Obj("DoubleJoystick", h);
        UMJDemo_Joystick tankStick = Add<UMJDemo_Joystick>(Obj("TankStick", dbl.transform));
        UMJDemo_Joystick turretStick = Add<UMJDemo_Joystick>(Obj("TurretStick", dbl.transform));
        // The panel is set here, before any enemy or SAM health bar is made.
        hud = Obj("HUD", h).transform;
        Add<UISprite>(Obj("Aim", hud)).transform.localScale = Vector3.one * 2;   // the lock shrinks it by 1
        HudScript hs = Fill(Add<HudScript>(hc));
        Set(Add<Tank3DLevelController>(Obj("LevelController")), "hudscript", hs);

        // tanks[0]: the tank, driven by keys and the double stick.
        GameObject tank = Unit("PlayerTank", single, tankStick, turretStick);
        Add<Renderer>(Obj("Body", tank.transform, null, Vector3.up));
        WheelCollider[] w = new WheelCollider[6];
        // Wheels 0 to 2 go on the left (x -1) and 3 to 5 on the right; i % 3 - 1 gives z -1, 0, 1,
        // so w[0] is left back, w[1] left middle and w[2] left front, matching the assignments
        // below.
        for (int i = 0; i < 6; i++) w[i] = Add<WheelCollider>(Obj("Wheel" + i, tank.transform, null, new Vector3(i < 3 ? -1 : 1, 0.5f, i % 3 - 1)));
        GameObject top = Obj("TankTurret", tank.transform, null, Vector3.up * 1.5f);
        Add<TurretAimScript>(top);
        RocketController rc = Muzzle(top.transform, tank, Vector3.forward * 1.5f, 0);
        GunController gc = Gun("Gun", top.transform, Vector3.forward * 2.5f);
        TankController tc = Add<TankController>(tank, c =>
        {
            c.leftBack = w[0]; c.leftMiddle = w[1]; c.leftFront = w[2]; c.rightBack = w[3]; c.rightMiddle = w[4]; c.rightFront = w[5];
            c.forwardTorque = 50000; c.TankTurret = top; c.rocketController = rc; c.gunController = gc;
        });
        // Unit has already added the DoubleJoyStickController; its Tank can only be set once the
        // TankController exists.
        tank.GetComponent<DoubleJoyStickController>().Tank = tc;
        Add<KeyBoardController>(tank, k => k.Tank = tc);
        Add<CameraRotation>(Obj("CameraPivot", tank.transform, null, Vector3.up * 2), c => c.turret = top.transform);

        // tanks[1]: the robot, driven by the single stick; its Root turns under a Top that keeps its aim.
        GameObject bot = Unit("PlayerTank2", single, tankStick, turretStick);
        bot.GetComponent<Rigidbody>().isKinematic = true;   // no wheels: it turns in place, hits don't push it
        // Top sits 2 units above Root, which sits directly under the robot.
        Transform root = Obj("Root", bot.transform).transform, head = Obj("Top", root, null, Vector3.up * 2).transform;
        Add<TurretAimScript>(head.gameObject);
        Add<BotControl>(bot, c =>
        {
            c.Base = Obj("Base", bot.transform).transform; c.Root = root; c.Top = head;
            c._Rocket = Muzzle(head, bot, Vector3.forward, 0);
            c._Gun = Gun("Gun1", head, new Vector3(-1.5f, 0, 2));
            c._Gun2 = Gun("Gun2", head, new Vector3(1.5f, 0, 2));
            c._AnimControl = Add<Animator>(bot);
            c.botSound = Add<AudioSource>(bot);
            Add<Animator>(c._Gun.gameObject);
            Add<Animator>(c._Gun2.gameObject);
        });
        Add<CameraRotation>(Obj("CameraPivot", bot.transform, null, Vector3.up * 2), c => c.turret = head);

        // The array order fixes the unit indices: 0 is the tank, 1 is the robot.
        Add<PlayerAttributesLoader>(Obj("PlayerAttributes"), l => { l.tanks = new[] { tank, bot }; l.SingleJoystick = single.gameObject; l.DoubleJoystick = dbl; });
        Add<TmpJoyControl>(Obj("JoyToggle", h), c => { c.tank = tank; c.SingleJoystick = single.gameObject; c.DoubleJoystick = dbl; });
        // The HUD camera's transform is returned so TutorialLevel can find its buttons;
        // CombatLevel ignores it.
        return h;
    }

    // What both player units carry: tag, body, health, power-up effects (off), both joystick controllers, hit particles.
    static GameObject Unit(string name, CNJoystick stick, UMJDemo_Joystick tankStick, UMJDemo_Joystick turretStick)
    {
        GameObject u = Obj(name, null, "PlayerTank");
        // LevelBase leaves both units inactive.
        u.SetActive(false);
        Add<Rigidbody>(u, r => r.mass = 100000);
        Add<SphereCollider>(u, s => s.radius = 2.5f);
        Add<HealthController>(u, hc => hc.explosionParticle = explosion);
        PowerUpManager p = Fill(Add<PowerUpManager>(u));
        // Fill has just created these four effect children; they are turned off so no effect shows
        // at start, and a null one would throw here.
        foreach (GameObject e in new[] { p.NitrousEffect, p.Shield, p.HealEffect, p.EmpEffect }) e.SetActive(false);
        Add<SingleJoyStickController>(u, c => c.joystick = stick);
        Add<DoubleJoyStickController>(u, c => { c.TankControlJoyStick = tankStick; c.TurretControlJoyStick = turretStick; });
        Fill(Add<TankParticleEffectsController>(u));
        return u;
    }

    /// <summary>An enemy "Tank" (a holder with a child "EnemyTank" that drives itself) or "Bot" (a root that the
    /// agent drives, with a child "EnemyBot"). Both have a "follow" point, a turret, health and an AI child.</summary>
    static EnemyTankAI Enemy(string kind, int i, Vector3 position)
    {
        bool isTank = kind == "Tank";
        GameObject root = Obj(kind + i, null, null, position);
        Obj("follow", root.transform, null, Vector3.up * 2);
        GameObject body = Solid(isTank ? "EnemyTank" : "EnemyBot", root.transform, "EnemyTank", Vector3.zero, isTank ? new Vector3(3, 3, 5) : new Vector3(2, 3, 2));
        // A tank moves its EnemyTank child; a bot moves its root, which the agent drives, so the
        // agent, animator and EnemyBotControl go on the mover while health and the AI sit on the
        // body.
        GameObject mover = isTank ? body : root, turret = Obj("Turret", body.transform, null, Vector3.up);
        RocketController rc = Muzzle(turret.transform, body, Vector3.forward * 2, 5);
        Add<NavMeshAgent>(mover);
        Animator an = Add<Animator>(mover);
        Add<EnemyBotControl>(mover, e => { e.ani = an; e.rocket = rc; });
        Add<HealthController>(body, h =>
        {
            h.explosionParticle = explosion; h.toBlackenOnDeath = new[] { body.GetComponent<Renderer>() };
            // The bar is named after the root, e.g. "Tank1Bar" or "Bot2Bar".
            h.HealthBarSlider = Bar(root.name); h.EnemyTankTurret = turret; h.killGoldValue = 2;
        });
        Add<AIController>(Obj("AI", body.transform), a =>
        {
            a.tankObject = body; a.minTime = 4; a.maxTime = 8;
            // Bots call for help when weak; bot 2 answers the call (batch 1).
            a.canCallForHelp = !isTank; a.minHealthForHelp = isTank ? 0 : 50; a.batchId = i - 1; a.canGoForHelp = !isTank && i > 1;
        });
        // Pattern is i % 3: tank 1 gets pattern 1, tank 2 pattern 2, tank 3 pattern 0.
        return Add<EnemyTankAI>(body, a => { a.turret = turret; a.pattern = (EnemyTankAI.MovementPatterns)(i % 3); });
    }

    // A tutorial target: a holder "RobotN" with a "follow" point and a child "EnemyTank" that does not fight back.
    static Transform Robot(int i, Vector3 position)
    {
        GameObject root = Obj("Robot" + i, null, null, position);
        Obj("follow", root.transform, null, Vector3.up * 2);
        GameObject body = Solid("EnemyTank", root.transform, "EnemyTank", Vector3.zero, new Vector3(2, 3, 2));
        Animator an = Add<Animator>(body);
        Add<EnemyBotControl>(body, e => e.ani = an);   // plays its death like every enemy
        // With its agent disabled the target stays where it was placed; it gets no rocket and no
        // AI child.
        Add<NavMeshAgent>(body, a => a.enabled = false);
        Add<HealthController>(body, h => { h.explosionParticle = explosion; h.toBlackenOnDeath = new[] { body.GetComponent<Renderer>() }; h.HealthBarSlider = Bar(root.name); });
        return root.transform;
    }

    // Two soldiers (tag EnemyUnit), animated; not counted as enemies.
    static void Soldiers(float z)
    {
        for (int i = 1; i <= 2; i++)
        {
            // Soldiers stand at x -8 and 8 on the given z.
            GameObject s = Obj("Soldier" + i, null, "EnemyUnit", new Vector3(16 * i - 24, 0, z));
            Add<Renderer>(s);
            Obj("follow", s.transform, null, Vector3.up);
            Add<Animator>(s);
            Add<SoldierAnimScript>(s);
        }
    }

    static Transform Encounter(int id, float z)
    {
        GameObject e = Obj("TankEncounter" + id, null, null, new Vector3(0, 0, z));
        Add<SphereCollider>(e, s => { s.isTrigger = true; s.radius = 3; });
        Add<Tank3DEncounter>(e, c => c.Id = id);
        return e.transform;
    }

    static void Pickup(Transform spawner, Pick type, Vector3 position)
    {
        // The name carries the enum name, e.g. "PickupSHIELD".
        GameObject p = Obj("Pickup" + type, spawner, null, position);
        Add<Renderer>(p);
        Add<SphereCollider>(p, s => { s.isTrigger = true; s.radius = 1; });
        Add<PickUpItem>(p, i => i.PickUpType = type);
    }

    // A visible solid part: placeholder Renderer and BoxCollider.
    static GameObject Solid(string name, Transform parent, string tag, Vector3 position, Vector3 size)
    {
        GameObject g = Obj(name, parent, tag, position);
        Add<Renderer>(g);
        Add<BoxCollider>(g, b => b.size = size);
        return g;
    }

    // An enemy's health bar "<name>Bar" in the HUD panel, beside the Aim sprite.
    static GameObject Bar(string name)
    {
        // The slider's object is returned for HealthController's HealthBarSlider.
        return Add<UISlider>(Obj(name + "Bar", hud)).gameObject;
    }

    static GameObject Shot(string name, float radius)
    {
        // Shots carry the "Rocket" tag, fly without gravity under a ConstantForce, and their
        // RocketScript takes the explosion prefab, so explosion must be set first.
        GameObject g = Engine.Prefab(Obj(name, null, "Rocket"));
        Add<Rigidbody>(g, r => r.useGravity = false);
        Add<ConstantForce>(g);
        Add<SphereCollider>(g, s => s.radius = radius);
        Add<RocketScript>(g, r => r.explosionParticle = explosion);
        return g;
    }

    static RocketController Muzzle(Transform parent, GameObject owner, Vector3 position, float damage)
    {
        return Add<RocketController>(Obj("Muzzle", parent, null, position), r =>
        {
            // rocketConstant is the rocket prefab's ConstantForce, not one on the muzzle, so
            // rocket must exist before any muzzle; ignoreCollision keeps shots from hitting their
            // owner.
            r.smoke = smoke; r.rocketConstant = rocket.GetComponent<ConstantForce>(); r.ignoreCollision = owner; r.damage = damage;
        });
    }

    static GunController Gun(string name, Transform parent, Vector3 position)
    {
        // Every gun gets the shared bullet prefab set earlier in LevelBase.
        return Add<GunController>(Obj(name, parent, null, position), g => g.bulletPrefab = bullet);
    }
}
