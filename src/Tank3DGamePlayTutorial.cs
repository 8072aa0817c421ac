/*
 * Drives the in-level tutorial as a chain of steps. Start hides the fire and zoom controls, sets
 * the static Halt flags, slides the tutorial panel in and shows the joystick hint. From there,
 * progress comes from events: Tank3DEncounter trigger ids, OnTargetAchieved when a tank is
 * targeted, CameraEffects zoom changes, shield pickups, and WaitTankKill coroutines that poll
 * enemy health and then start the next step. Each step toggles UI objects, rewrites the Halt flags
 * and retypes the instruction through SetText. SetText stops the previous typing routine first, so
 * only one animation writes TutorialText at a time.
 */
using UnityEngine;
using System.Collections;

public class Tank3DGamePlayTutorial : MonoBehaviour
{
    public Transform ButtonFire;
    public Transform ButtonZoom;
    public Transform ButtonPause;
    public Transform Tank1;
    public Transform Tank2;
    public Transform Tank3;
    public Transform TankEncounter1;
    public Transform TankEncounter2;
    public Transform TankEncounter3;
    public Transform TankEncounter0;
    /// <summary>
    /// These flags are static, so they can be read without a reference to this component. OnDisable
    /// resets all six to false.
    /// </summary>
    public static bool HaltRotation = false;
    public static bool HaltLeftRotation = false;
    public static bool HaltTurretRotation = false;
    public static bool HaltRightRotation = false;
    public static bool HaltTurning = false;
    public static bool HaltMovement = false;
    public Transform ArrowAnimator;
    public Tank3DTurretRotationMonitor TurretMonitor;
    public TextMesh TutorialText;
    public Transform FireButton;
    public Transform ZoomButton;
    public Transform Left;
    public Transform Right;
    public Transform JoystickPressArrow;
    public Transform ZoomArrow;
    public Transform TutorialPanel;
    public GameObject firingButtonHud;
    public GameObject firingButtonArrow;
    public bool designCheck = false;
    public GameObject ScreenSwipeAlpha;

    public void OnShieldPicked()
    {
        // The routine is started by its string name, and it only sets the shield message before
        // ending after one frame.
        StartCoroutine("PowerUpRoutine");

    }

    IEnumerator PowerUpRoutine()
    {
        SetText("You just picked a Shield. Power Ups appear time to time to take on stronger enemy units. Continue moving forward.");
        yield return null;
    }

    void OnEnable()
    {
        Tank3DEncounter.OnTankEncounter += OnTankEncounter;
        CameraEffects.OnZoomChanged += OnZoomChanged;
        PowerUpManager.OnShieldPickedEvent += OnShieldPicked;
    }

    void OnDisable()
    {
        Tank3DEncounter.OnTankEncounter -= OnTankEncounter;
        CameraEffects.OnZoomChanged -= OnZoomChanged;
        PowerUpManager.OnShieldPickedEvent -= OnShieldPicked;
        // Clears the static halts so that later play is not left locked.
        HaltTurning = false;
        HaltRightRotation = false;
        HaltMovement = false;
        HaltRotation = false;
        HaltLeftRotation = false;
        HaltTurretRotation = false;
    }

    IEnumerator Start()
    {

          SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:start");
        ZoomButton.gameObject.SetActive(false);
        if (firingButtonHud != null)
        {
            firingButtonHud.SetActive(false);
        }
        if (firingButtonArrow != null)
        {
            firingButtonArrow.SetActive(false);
        }
        HaltTurning = true;
        HaltRightRotation = true;
        HaltLeftRotation = true;
        HaltRotation = true;
        TutorialText.text = string.Empty;
        // This moves the panel 300 units up at once, so the tween below can slide it back down
        // over one second to exactly where it started (y + 300 - 300).
        TutorialPanel.localPosition = TutorialPanel.localPosition + Vector3.up * 300;
        yield return new WaitForSeconds(1.0f);
        LeanTween.moveLocalY(TutorialPanel.gameObject, TutorialPanel.localPosition.y - 300, 1);
        yield return new WaitForSeconds(1.0f);
        SetText("Use Joystick to maneuvre robot along the arrow trail");
        ButtonFire.gameObject.SetActive(false);
        ButtonZoom.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        JoystickPressArrow.gameObject.SetActive(true);
        StartCoroutine(MoveJoystick());
    }
    IEnumerator MoveJoystick()
    {
        // The loop runs until JoystickPressArrow is deactivated, which happens on encounter 0 or
        // in OnTank2. Each 2.5-second cycle shrinks the arrow to 0.7 in 0.5 s, moves it up 90
        // units in 1.5 s and scales it back in 0.5 s, which matches the wait.
        while (JoystickPressArrow.gameObject.activeSelf)
        {
            LeanTween.scale(JoystickPressArrow.gameObject, Vector2.one * 0.7f, 0.5f).setOnComplete(() =>
            {
                LeanTween.moveLocalY(JoystickPressArrow.gameObject, JoystickPressArrow.transform.localPosition.y + 90f, 1.5f).setOnComplete(() =>
               {
                   LeanTween.scale(JoystickPressArrow.gameObject, Vector2.one, 0.5f);
               });
            });



            yield return new WaitForSeconds(2.5f);

            // This snaps the arrow back down by the 90 units it rose, so every cycle starts from
            // the same spot.
            JoystickPressArrow.transform.localPosition = new Vector3(JoystickPressArrow.transform.localPosition.x, JoystickPressArrow.transform.localPosition.y - 90, JoystickPressArrow.transform.localPosition.z);
        }
    }

    IEnumerator TurnJoystick()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:step1");
        // The left hint repeats while Left is active, moving 120 units left and being reset every
        // 2.5 seconds. The Right loop below starts only after Left has been hidden.
        while (Left.gameObject.activeSelf)
        {
            LeanTween.scale(Left.gameObject, Vector2.one * 0.7f, 0.5f).setOnComplete(() =>
            {
                LeanTween.moveLocalX(Left.gameObject, Left.transform.localPosition.x - 120f, 1.5f).setOnComplete(() =>
               {
                   LeanTween.scale(Left.gameObject, Vector2.one, 0.5f);
               });
            });



            yield return new WaitForSeconds(2.5f);

            Left.transform.localPosition = new Vector3(Left.transform.localPosition.x + 120, Left.transform.localPosition.y, Left.transform.localPosition.z);
        }

        // Each Right cycle spends 2 s shrinking and moving 120 units right, then scales back over
        // 1 s. The cancel stops any tween still running before the position is moved back by 120.
        while (Right.gameObject.activeSelf)
        {
            LeanTween.scale(Right.gameObject, Vector2.one * 0.7f, 0.5f).setOnComplete(() =>
            {
                LeanTween.moveLocalX(Right.gameObject, Right.transform.localPosition.x + 120, 1.5f);
            });



            yield return new WaitForSeconds(2.0f);

            LeanTween.scale(Right.gameObject, Vector2.one, 1);
            yield return new WaitForSeconds(1f);
            LeanTween.cancel(Right.gameObject);
            Right.transform.localPosition = new Vector3(Right.transform.localPosition.x - 120f, Right.transform.localPosition.y, Right.transform.localPosition.z);
        }
    }
    void Update()
    {
      
    }

    void OnTankEncounter(int id)
    {
        // Encounter 0 stops forward movement but frees turning and right rotation. It also shows
        // the turret monitor and the right hint, and passes Tank1 to TurretAimScript.TargetTank.
        if (id == 0)
        {
            HaltMovement = true;
            HaltRotation = false;
            HaltTurning = false;
            HaltLeftRotation = true;
            TankEncounter0.gameObject.SetActive(false);
            TurretMonitor.gameObject.SetActive(true);
            JoystickPressArrow.gameObject.SetActive(false);
            HaltRightRotation = false;
            SetText("Swipe across screen and HOLD to rotate turret around and target enemy robots");
            Right.gameObject.SetActive(true);
            StartCoroutine(TurnJoystick());
            FindObjectOfType<TurretAimScript>().TargetTank(Tank1);
        }
        // Encounter 1 skips the left/right turret lesson only when Tank1 still exists and has a
        // HealthController with health above zero.
        if (id == 1)
        {
            TankEncounter1.gameObject.SetActive(false);

            HealthController h = Tank1.GetComponentInChildren<HealthController>();
            if (h != null)
            {
                if (Tank1 && Tank1.GetComponentInChildren<HealthController>().health > 0)
                {
                    ByPassLeftRightTurret();
                }
            }


        }
        // Encounter 2 shows the zoom button and starts the left-swipe step. Id 3 is accepted but
        // changes nothing here.
        if (id == 2)
        {
            ButtonZoom.gameObject.SetActive(true);
            TankEncounter2.gameObject.SetActive(false);
            IntroduceZoom();

        }
        if (id == 3)
        {
        }

    }

    /// <summary>
    /// This moves the lesson on to Tank2. It hides the zoom controls, frees left and right turret
    /// rotation while holding movement, restarts the joystick hint coroutine and re-enables
    /// encounter trigger 1.
    /// </summary>
    void OnTank2()
    {
        ZoomButton.gameObject.SetActive(false);
        ButtonZoom.gameObject.SetActive(false);
        ZoomArrow.gameObject.SetActive(false);
        FindObjectOfType<TurretAimScript>().TargetTank(Tank2);
        HaltMovement = true;
        HaltRotation = false;
        HaltRightRotation = false;
        HaltLeftRotation = false;
        TankEncounter0.gameObject.SetActive(false);
        TurretMonitor.gameObject.SetActive(true);
        JoystickPressArrow.gameObject.SetActive(false);
        SetText("Swipe joystick to the left to rotate turret");
        StartCoroutine(TurnJoystick());
        TankEncounter1.gameObject.SetActive(true);
        FindObjectOfType<TurretAimScript>().TargetTank(Tank2);
    }

    /// <summary>
    /// This swaps the left hint for the right one and makes Right bob 20 units sideways in a
    /// ping-pong loop.
    /// </summary>
    void OnLeftDone()
    {
        Left.gameObject.SetActive(false);
        Right.gameObject.SetActive(true);
        LeanTween.moveLocal(Right.gameObject, Right.localPosition + Vector3.right * 20f, 0.5f).setLoopPingPong();
        SetText("Swipe screen rightwards to rotate turret to its right");
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Welcome:Play:Battle:Joystick");




    }

    /// <summary>
    /// This ends the turret lesson for Tank1. It hides the hints and the monitor, locks turret
    /// rotation and pulses the fire button. It then starts WaitTankKill(1), which moves on once
    /// Tank1 is dead.
    /// </summary>
    void OnRightDone()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:step2");
        Left.gameObject.SetActive(false);
        Right.gameObject.SetActive(false);
        ScreenSwipeAlpha.SetActive(false);
        TurretMonitor.gameObject.SetActive(false);
        if (Tank1)
        {
            Tank1.gameObject.SetActive(true);
        }
        StartCoroutine(WaitTankKill(1));
        ButtonFire.gameObject.SetActive(true);
        HaltTurretRotation = true;
        SetText("Hit fire button after aiming properly to eliminate enemy robot");
        FireButton.gameObject.SetActive(true);
        LeanTween.scale(FireButton.gameObject, Vector2.one * 0.7f, 0.5f).setLoopPingPong();
    }
    /// <summary>
    /// This is the Tank2 version of the step. HaltRightRotation is cleared here and set again
    /// further down, so it ends true. Movement and left rotation are locked, the zoom arrow and
    /// fire button pulse, and WaitTankKill(2) waits for Tank2's health to run out.
    /// </summary>
    void OnRightDone2()
    {

        Left.gameObject.SetActive(false);
        Right.gameObject.SetActive(false);


        TurretMonitor.gameObject.SetActive(false);
        HaltRightRotation = false;
        if (Tank1)
        {
            Tank1.gameObject.SetActive(true);
        }
        StartCoroutine(WaitTankKill(2));
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:step4");

        HaltRightRotation = true;
        HaltLeftRotation = true;
        HaltMovement = true;

        ButtonZoom.gameObject.SetActive(true);
        ZoomArrow.gameObject.SetActive(true);
        ButtonFire.gameObject.SetActive(true);

        // The -1 x scale mirrors the zoom arrow while it pulses between the two sizes.
        LeanTween.scale(ZoomArrow.gameObject, new Vector2(-1, 1) * 0.7f, 0.5f).setLoopPingPong();
        SetText("Aim and hit fire button to eliminate enemy robot");
        LeanTween.scale(FireButton.gameObject, Vector2.one * 0.7f, 0.5f).setLoopPingPong();
    }

    /// <summary>
    /// This runs when encounter 1 is reached with Tank1 still alive. It skips the swipe lesson and
    /// goes straight to the firing step against Tank1.
    /// </summary>
    void ByPassLeftRightTurret()
    {
        Left.gameObject.SetActive(false);
        Right.gameObject.SetActive(false);
        TurretMonitor.gameObject.SetActive(false);
        HaltRightRotation = false;
        
        StartCoroutine(WaitTankKill(1));
        ButtonFire.gameObject.SetActive(true);
        SetText("Aim and hit fire button to eliminate enemy robot");
        FireButton.gameObject.SetActive(true);
        LeanTween.scale(FireButton.gameObject, Vector2.one * 0.7f, 0.5f).setLoopPingPong();
        

    }

    /// <summary>
    /// The coroutine polls the chosen tank's HealthController until the tank object is gone or its
    /// health drops to zero or below, then runs that tank's follow-up. If no HealthController is
    /// found, it ends without advancing. Tank1 and Tank3 are checked every 2 s and Tank2 every 0.1
    /// s, and Tank3's controller is looked up on the tank itself rather than on its children.
    /// </summary>
    IEnumerator WaitTankKill(int id)
    {
        HealthController h;

        if (id == 1)
        {

            h = Tank1.GetComponentInChildren<HealthController>();
            if (h != null)
            {
                // The Tank1 term also ends the wait once the tank object is destroyed, because a
                // destroyed Unity object compares as false.
                while (Tank1 && h.health > 0)
                {
                    yield return new WaitForSeconds(2.0f);
                }
                FireButton.gameObject.SetActive(false);
                TankEncounter2.gameObject.SetActive(true);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Welcome:Play:Battle:Joystick:" + "FireTank" + (1));

                // The order matters here. ContinuePath clears HaltMovement and sets its text, then
                // OnTank2 and IntroduceZoom each set HaltMovement back to true and replace the
                // text. The result is that the left-swipe prompt is the message left typing and
                // movement stays halted.
                HaltRotation = false;
                ContinuePath();
                OnTank2();
                IntroduceZoom();

            }

        }
        if (id == 2)
        {
            h = Tank2.GetComponentInChildren<HealthController>();

            if (h != null)
            {
                while (Tank2 && h.health > 0)
                {
                    yield return new WaitForSeconds(0.1f);
                }
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Welcome:Play:Battle:Joystick:" + "FireTank" + (1) + ":Zoom" + ":" + "FireTank" + (2));

                TankEncounter2.gameObject.SetActive(false);
                ButtonZoom.gameObject.SetActive(true);
                // This calls the zoom handler directly with false, so the Tank3 step starts as if
                // the player had zoomed out. ZoomDone then makes later zoom events return early.
                OnZoomChanged(false);
                ZoomArrow.gameObject.SetActive(false);
            }

        }
        if (id == 3)
        {
            h = Tank3.GetComponent<HealthController>();

            if (h != null)
            {
                while (Tank3 && h.health > 0)
                {
                    yield return new WaitForSeconds(2.0f);
                }
                
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Welcome:Play:Battle:Joystick:" + "FireTank" + (1) + ":Zoom" + ":" + "FireTank" + (2) + ":" + "FireTank" + (3));
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Welcome:Play:Battle:Joystick:" + "FireTank" + (1) + ":Zoom" + ":" + "FireTank" + (2) + ":" + "FireTank" + (3)+":Result");
                ZoomArrow.gameObject.SetActive(false);
                FireButton.gameObject.SetActive(false);
                // This hides the parent of TutorialText, which removes the instruction display
                // once Tank3 is dead.
                TutorialText.transform.parent.gameObject.SetActive(false);
            }

        }


    }

    void ContinuePath()
    {
        SetText("Good Job! Continue following the arrow trail");
        HaltMovement = false;
    }

    /// <summary>
    /// This shows the left-swipe hint and frees only left rotation, while it locks movement and
    /// right rotation and hides both fire buttons.
    /// </summary>
    void IntroduceZoom()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:step3");
        HaltRightRotation = true;
        HaltLeftRotation = false;
        HaltMovement = true;
        Left.gameObject.SetActive(true);
        StartCoroutine(TurnJoystick());
        SetText("Great! now try targeting farther enemy robots by swiping left");
        FireButton.gameObject.SetActive(false);
        ButtonFire.gameObject.SetActive(false);
    }

    void IntroduceZoomOut()
    {
        ZoomArrow.gameObject.SetActive(true);
        LeanTween.scale(ZoomArrow.gameObject, Vector2.one * 0.7f, 0.5f).setLoopPingPong();

        SetText("Great! Now Hit Zoom button again to zoom out");

        FireButton.gameObject.SetActive(false);
        ButtonFire.gameObject.SetActive(true);
        ButtonZoom.gameObject.SetActive(true);
        ZoomButton.gameObject.SetActive(true);
    }
    void OnZoomChanged(bool isZoomed)
    {
        // Set once the player zooms out to the last step, so later zooms change nothing.
        if (ZoomDone == true)
            return;
        // Zooming in hands over to the Tank2 step. Zooming out finishes the zoom lesson, frees
        // movement and rotation, and starts WaitTankKill(3).
        if (isZoomed)
        {
            OnTank2();
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Welcome:Play:Battle:Joystick:" + "FireTank" + (1) + ":Zoom");


            ZoomButton.gameObject.SetActive(false);
        }
        if (!isZoomed)
        {
            ZoomDone = true;
            FireButton.gameObject.SetActive(false);
            HaltMovement = false;
            HaltRotation = false;

            ButtonFire.gameObject.SetActive(true);
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:step5");
            Debug.LogError("Tutorial:step5");
            SetText("Great Soldier! Now Eliminate the remaining robot as well by aiming and hiting Firing Button");
            TankEncounter3.gameObject.SetActive(false);
            StartCoroutine(WaitTankKill(3));
            ZoomArrow.gameObject.SetActive(false);
            ZoomButton.gameObject.SetActive(false);
        }
    }

    private bool ZoomDone = false;
    /// <summary>
    /// This holds the typing coroutine that is currently running, so that SetText can stop it
    /// before it starts the next one.
    /// </summary>
    private System.Collections.IEnumerator routine;

    /// <summary>
    /// This shows the firing HUD and a pulsing arrow, and schedules hideFiringArrow by name ten
    /// seconds later. Either object is skipped when it is unassigned.
    /// </summary>
    void ShowFiringPanel()
    {

        if (firingButtonHud != null)
        {
            firingButtonHud.SetActive(true);
        }
        if (firingButtonArrow != null)
        {
            firingButtonArrow.SetActive(true);
            LeanTween.scale(firingButtonArrow.gameObject, Vector2.one * 0.7f, 0.5f).setLoopPingPong();
        }
        Invoke("hideFiringArrow", 10);

    }

    void hideFiringArrow()
    {
        if (firingButtonArrow != null)
        {
            firingButtonArrow.SetActive(false);
        }
    }

    /// <summary>
    /// The caller passes the tank that has just been targeted. Tank1 locks all movement and
    /// rotation before its firing step, Tank2 leaves left rotation free, and Tank3 or any other
    /// transform changes nothing.
    /// </summary>
    public void OnTargetAchieved(Transform tank)
    {
        if (tank == Tank1)
        {
            HaltMovement = true;
            HaltRotation = true;
            HaltLeftRotation = true;
            HaltRightRotation = true;
            OnRightDone();
            return;
        }
        if (tank == Tank2)
        {
            HaltMovement = true;
            HaltRotation = true;
            HaltLeftRotation = false;
            OnRightDone2();
            WaitTankKill(2);

            return;
        }
        if (tank == Tank3)
        {
            return;
        }
    }

    /// <summary>
    /// Stopping the stored routine first keeps an older message from continuing to overwrite
    /// TutorialText. At speed 80 each character waits 0.0125 s, so a 50-character message takes
    /// about 0.6 s, or longer when frames are slower than that.
    /// </summary>
    void SetText(string text)
    {
        if (routine != null)
        {
            StopCoroutine(routine);
        }
        routine = AnimateText(Constants.ResolveTextSize(text, 24), 80);
        StartCoroutine(routine);
    }

    IEnumerator AnimateText(string text, int speed)
    {
        for (int i = 1; i <= text.Length; i++)
        {
            TutorialText.text = text.Substring(0, i);
            yield return new WaitForSeconds(1.0f / speed);
        }

    }
}
