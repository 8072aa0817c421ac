// The menu scenes: "MainMenu" and "LocaleSelection".
using UnityEngine;

public static partial class Scenes
{
    static void MenuScene()
    {
        // Camera.main, the workshop camera: held for 2 s at CameraStart, which stands at the tank-area view (target 0)
        // that a return from gameplay snaps it to and the mission start tweens it to.
        GameObject cam = Obj("MainCamera", null, "MainCamera", new Vector3(0, 3, -12));
        cam.AddComponent<Camera>();
        Add<AnimateTweenUsingPositionRotationArray>(cam, a =>
        {
            a.positionTarget = new[] { new Vector3(0, 2, -8), new Vector3(0, 3, -12) };
            a.rotationTarget = new[] { new Vector3(10, 0, 0), new Vector3(15, 0, 0) };
            a.temp = Obj("CameraStart", null, null, a.positionTarget[0]);
            a.temp.transform.localEulerAngles = a.rotationTarget[0];
        });

        MainMenu m = Add<MainMenu>(Obj("MainMenu"));
        Transform root = m.transform;

        // The workshop/menu tank model: spun by a drag once the tank area opens.
        GameObject tank = Obj("MenuTank");
        tank.transform.localEulerAngles = new Vector3(0, -33.6f, 0);
        Add<Rigidbody>(tank, r => { r.isKinematic = true; r.useGravity = false; });
        tank.AddComponent<MenuTankTrackScript>();
        m.workshopTouchHandler = Add<WorkshopTouchHandler>(tank, w => { w.workShopCam = cam; w.enabled = false; });

        m.StorePrefab = Fill(Add<NewStoreScript>(Obj("StorePrefab", root)), "guns=2").gameObject;
        m.mEnergyBar = Fill(Add<EnergyBar>(Obj("mEnergyBar", root)), "bars=5");
        m.LevelsMain = (AnimateTweenUsingPositionArray)Child(root, "LevelsMain", typeof(AnimateTweenUsingPositionArray));
        Component select = (Component)Child(root, "LevelSelectScreen", typeof(AnimateTweenUsingPositionArray));
        LevelButtonsInitializer levels = Fill(Add<LevelButtonsInitializer>(select.gameObject), "buttons=4");
        for (int k = 0; k < levels.buttons.Length; k++) levels.buttons[k].name = "LevelButton" + (k + 1);
        m.LevelSelectScreen = levels.gameObject;
        m.ConnectingScreen = (AnimateTweenUsingPositionArray)Child(root, "ConnectingScreen", typeof(AnimateTweenUsingPositionArray));
        m.connectingScreenTxt = Obj("connectingScreenTxt", m.ConnectingScreen.transform).AddComponent<TextMesh>();
        Fill(m, "energyBars=5", "healthBars=10", "fire=2");

        // The menu music is one AudioSource: BG's, which EnergyManager sits beside.
        Add<EnergyManager>(m.BG.gameObject).gameObject.AddComponent<AudioSource>();
        Fill(Add<LeaderboardViewHandler>(m.Leaderboard.gameObject));
        Fill(Add<IAPScreenHandler>(m.IAPScreen.gameObject));
        m.RateUs.gameObject.AddComponent<RateUsPanel>();
        m.errorScreen.gameObject.SetActive(false);
        foreach (GameObject bar in m.energyBars) Obj("spark", bar.transform).SetActive(false);
        m.sparks.SetActive(false);
        m.tutorialFlow1.gameObject.SetActive(false);
        m.tutorialFlow5.gameObject.SetActive(false);

        // The Play button: assembles at start, scatters on its click.
        GameObject pb = Obj("PlayButton", root);
        PlayComponentsAnim play = Add<PlayComponentsAnim>(pb, p =>
        {
            p.UpComp = Obj("UpComp", pb.transform);
            p.DownComp = Obj("DownComp", pb.transform);
            p.ButtonUpComp = Parts(p.UpComp, "Up", true);
            p.ButtonDownComp = Parts(p.DownComp, "Down", false);
        });
        Fill(play);
        Add<CameraShake>(play.ButtonUpComp[14].gameObject, s => { s.shake = 0.2f; s.enabled = false; });
        Fill(Add<AnimateMask>(pb, a => { a.IsPingPong = true; a.targetPosition = new Vector3(3, 0, 0); }), "-ScalingObject");
        Add<tk2dButton>(pb, b => { b.targetObject = pb; b.messageName = "buttonClickAnim"; });

        Fill(Add<EnvironmentManager>(Obj("Environment", null, Constants.T_ENV_LOCATOR)));
        Fill(Add<MenuDoorOpenPlayButtonHook>(Obj("GarageDoor"), d => d.openPosition = new Vector3(0, 4, 0)));
        Fill(Add<Tank3DSoundManager>(Obj("SoundManager")));
        Obj("TopBar").AddComponent<TopBarComponentsAnim>();

        Tank3DMenuTutorialManager tut = Add<Tank3DMenuTutorialManager>(Obj("TutorialManager"));
        tut.PrePlayTutorial = Tutorial<Tank3DBeforePlayTutorial>("PrePlayTutorial", tut.transform);
        tut.PostPlayTutorial = Tutorial<Tank3DPostPlayTutorial>("PostPlayTutorial", tut.transform);
    }

    // 15 button parts: 0, 1 and 14 only scale (the up ones start hidden), the others move between assembled (0) and
    // scattered (1); the up ones start scattered.
    static AnimateTweenUsingPositionArray[] Parts(GameObject group, string name, bool up)
    {
        AnimateTweenUsingPositionArray[] parts = new AnimateTweenUsingPositionArray[15];
        for (int i = 0; i < parts.Length; i++)
        {
            Vector3 at = new Vector3((i - 7) * 0.2f, 0, 0);
            bool scaleOnly = i < 2 || i == 14;
            GameObject go = Obj(name + i, group.transform, null, at);
            parts[i] = Add<AnimateTweenUsingPositionArray>(go, a => a.positionTarget = new[] { at, scaleOnly ? at : at * 10 + new Vector3(0, i % 2 == 0 ? 3 : -3, 0) });
            if (up && scaleOnly) go.SetActive(false);
            else if (up) go.transform.localPosition = parts[i].positionTarget[1];
        }
        return parts;
    }

    // A tutorial on an inactive object: each item it points at gets an animated pointer; the enforcers start hidden
    // and get an empty text for the typed prompt.
    static T Tutorial<T>(string name, Transform parent) where T : MonoBehaviour
    {
        GameObject go = Obj(name, parent);
        go.SetActive(false);
        T t = Fill(go.AddComponent<T>());
        foreach (Transform item in go.transform)
        {
            Add<Tank3DTutorialPointerAnimation>(Obj("Pointer", item), p => { p.IsTranslationAnimation = true; p.TranslationVector = new Vector3(0, 0.3f, 0); });
            if (!item.name.EndsWith("Enforcer")) continue;
            Obj("Text", item).AddComponent<TextMesh>();
            item.gameObject.SetActive(false);
        }
        return t;
    }

    static void LocaleScene()
    {
        GameObject go = Obj("LocaleSelection");
        Transform strip = Obj("Content", go.transform).transform;
        Add<LocaleSelectionManager>(go, l => { l.Jump = 400; l.ElementCount = 12; l.Content = strip; });
        foreach (LocaleSelectionManager.Country c in System.Enum.GetValues(typeof(LocaleSelectionManager.Country)))
            Add<LocalityItem>(Obj(c.ToString(), strip, null, new Vector3((int)c * 400, 0, 0)), i => i._Country = c);
    }
}
