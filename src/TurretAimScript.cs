/*
 * Aims the turret's on-screen reticle and its gun at enemies. Each LateUpdate casts a ray from the
 * rocket controller along the turret's forward direction. A hit on an EnemyTank or SAM points the
 * gun at it and moves the reticle there for that frame; otherwise UpdateList and AimAir pick the
 * first visible target in range, and SetAim locks onto its follow point. TargetTankRoutine repeats
 * the ray test each frame for one given tank and reports a hit to the tutorial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TurretAimScript : MonoBehaviour {

    /// <summary>
    /// Seconds since the ray last hit an enemy; once above resetTime, the current target is
    /// dropped.
    /// </summary>
    float targetRetireTime;
    List<GameObject> helicopters;
    Camera MainCameraObject;
	Vector3 screenPos;

    /// <summary>
    /// AimspriteSmall is the locked reticle scale and AimspriteLarge the unlocked one; Start
    /// derives both from the sprite's starting scale.
    /// </summary>
    Vector3 AimspriteSmall = new Vector3();
    Vector3 AimspriteLarge = new Vector3();
	public GameObject AimSprite;
	public GameObject cTarget;
	private float resetTime = 0.2f;
    public bool isTargeted;

    /// <summary>
    /// This is compared with a squared distance, so the range is about 148 units, the square root
    /// of 22000.
    /// </summary>
    private float MAXdistance = 22000.0f;
    private bool isLocked = false;
	private GameObject target;
    private RocketController _RocketCont;
    #region Hit in between
    private float MINdistance; // This is the distance before the range at which will lock onto the enemy
    #endregion
    private float MINdistance_HELICOPTER; // This is the distance before the range at which  will lock onto the Helicopter    

    public GameObject _Target
    {
        get
        {
            return target;
        }
    }

    // Use this for initialization
    void Start () {

        // The reticle is the Aim sibling of the health bar slider on the first EnemyTank-tagged
        // object's HealthController, which is looked up in the children before the object itself.
        GameObject enemyTankGameObj = GameObject.FindGameObjectWithTag("EnemyTank");
        HealthController healthController = enemyTankGameObj.GetComponentInChildren<HealthController>();
        if (healthController == null)
        {
            healthController = enemyTankGameObj.GetComponent<HealthController>();
        }
        if (healthController != null)
        {
            AimSprite = healthController.HealthBarSlider.transform.parent.FindChild("Aim").gameObject;
        }

		AimspriteSmall = AimSprite.transform.localScale;
		AimspriteLarge = AimspriteSmall; 
		// For example, a starting scale of (3, 3, 3) gives a locked scale of (2, 2, 2).
		AimspriteSmall = new Vector3(AimspriteSmall.x - 1, AimspriteSmall.y - 1, AimspriteSmall.z - 1);
        targetRetireTime = 0;
        isTargeted = false;

        MainCameraObject = GameObject.FindGameObjectWithTag ("MainCamera").GetComponentInChildren<Camera> ();
        _RocketCont = gameObject.GetComponentInChildren<RocketController>();
		screenPos = new Vector3 (-600, 0, 0);
	}



    void LateUpdate()
    {
        targetRetireTime += 1f * Time.deltaTime;
        // Find the targets to shoot
        Vector3 fwd = gameObject.transform.TransformDirection(Vector3.forward);
        RaycastHit mhit;
        if (_RocketCont != null)
        { 
            // A ray that hits nothing leaves the target and the timer untouched; only a hit on
            // something else can clear them.
            if (Physics.Raycast(_RocketCont.gameObject.transform.position, fwd, out mhit))
            {
                if (mhit.collider.gameObject.CompareTag("EnemyTank") || mhit.collider.gameObject.CompareTag("SAM"))
                {
                    screenPos = MainCameraObject.WorldToScreenPoint(mhit.collider.gameObject.transform.position);
                    targetRetireTime = 0f;

                    isTargeted = true;
                    GetComponentInChildren<GunController>().transform.LookAt(mhit.collider.transform);
                    target = mhit.collider.gameObject;
                }
                else
                {
                    if (targetRetireTime > resetTime)
                    {
                        targetRetireTime = 0;
                        isTargeted = false;
                        target = null;
                    }
                }
            }
        }

        // isTargeted lasts a single frame. It is consumed here, so the next frame needs another
        // hit to keep the reticle on a ray target instead of falling back to AimAir.
        if (isTargeted)
        {
            isTargeted = false;
            AimSprite.transform.localPosition = new Vector3(screenPos.x, screenPos.y, 0);
        }
        else
        {
            UpdateList();
            AimAir();
        }
    }

    public void TargetTank(Transform tank)
    {
        StartCoroutine(TargetTankRoutine(tank));
    }

    /// <summary>
    /// Loops once per frame until the tank is destroyed or a collider directly under it is hit. A
    /// Tank3DGamePlayTutorial must be present in the scene for the hit to be reported.
    /// </summary>
    IEnumerator TargetTankRoutine(Transform tank)
    {
        var tutorialManager = FindObjectOfType<Tank3DGamePlayTutorial>();
        bool breakLoop = false;
        while (tank != null && !breakLoop)
        {
            targetRetireTime += 1f * Time.deltaTime;
            // Find the targets to shoot
            Vector3 fwd = gameObject.transform.TransformDirection(Vector3.forward);
            RaycastHit mhit;
            if (Physics.Raycast(_RocketCont.gameObject.transform.position, fwd, out mhit))
            {
                // Only colliders whose immediate parent is the given tank count as a hit.
                if (mhit.collider.transform.parent == tank)
                {
                    screenPos = MainCameraObject.WorldToScreenPoint(mhit.collider.gameObject.transform.position);
                    targetRetireTime = 0f;

                    isTargeted = true;
                    isLocked = true;
                    // On a hit the tutorial is told, the rocket and gun controllers turn to face
                    // the tank, and the loop ends after this frame's reticle update.
                    tutorialManager.OnTargetAchieved(tank);

                    Quaternion savedRotation = gameObject.transform.rotation;
                    GetComponentInChildren<RocketController>().transform.LookAt(tank);
                    
                    GetComponentInChildren<GunController>().transform.LookAt(tank);
                    
                    breakLoop = true;
                    target = mhit.collider.gameObject;
                }
                else
                {
                    if (targetRetireTime > resetTime)
                    {
                        targetRetireTime = 0;
                        isTargeted = false;
                        target = null;
                    }
                }
            }

            if (isTargeted)
            {
                isTargeted = false;
                AimSprite.transform.localPosition = new Vector3(screenPos.x, screenPos.y, 0);
                isLocked = false; 
            }
            else
            {
                AimSprite.transform.localPosition = new Vector3(-600, 0, 0);
                UpdateList();
                AimAir();
            }


            yield return new WaitForEndOfFrame();
        }
    }

	/// <summary>
	/// Places the reticle over go, or over its follow point, and locks onto that point. A null go
	/// parks the reticle far off screen and unlocks it.
	/// </summary>
	public void SetAim(GameObject go)
	{
		if (go) {
			Vector3 point = MainCameraObject.WorldToScreenPoint (go.transform.position);
			AimSprite.transform.localPosition = new Vector3 (point.x + 1, point.y, 0);
            #region UFO Code
            // A Transformer changes target only while its FlyingBot child is active; otherwise
            // target and lock state stay as they were.
            if (go.name == "Transformer")
            {
                if (go.transform.Find("FlyingBot").gameObject.activeSelf == true)
                {
                    GameObject TransformerFlyingBot = go.transform.Find("FlyingBot").gameObject;
                    target = TransformerFlyingBot.transform.Find("follow").gameObject;
                    Debug.LogError("Following the flying bot");
                    isLocked = true;
                }
            }
            else if (go.name == "FlyingBot")
            {
                point = MainCameraObject.WorldToScreenPoint(go.transform.Find("follow").gameObject.transform.position);
                AimSprite.transform.localPosition = new Vector3(point.x + 2, point.y, 0);
                target = go.transform.Find("follow").gameObject;
                isLocked = true;
            }
            #endregion
            else
            {
                // Other targets lock onto the follow child of their root, so the tagged object may
                // sit anywhere in the hierarchy.
                point = MainCameraObject.WorldToScreenPoint(go.transform.root.transform.Find("follow").gameObject.transform.position);
                AimSprite.transform.localPosition = new Vector3(point.x + 2, point.y, 0);
                target = go.transform.root.transform.Find("follow").gameObject;
                isLocked = true;
            }
			setScale (go);
		} else {
			AimSprite.transform.localPosition = AimspriteSmall;
            AimSprite.transform.localPosition = new Vector3(-60000, -10000, 0);
            isLocked = false;
		}
    }

    public void AimAir()
    {
        // The first visible target whose squared distance lies strictly between
        // MINdistance_HELICOPTER and MAXdistance is chosen, so the order of the list decides which
        // of several wins.
        if (helicopters.Count > 0)
        {
            foreach (GameObject go in helicopters)
            {
                #region Hit in Between
                if (IsVisible(go))
                {
                    float dist = (go.transform.position - transform.position).sqrMagnitude;   // Distance of the helicopter from the rocket                    
                    if (dist < MAXdistance && dist > MINdistance_HELICOPTER)
                    {
                        SetAim(go);
                        return;
                    }
                }
                #endregion
            }
        }
        // When no target qualifies, target is cleared and the reticle is parked.
        target = null;
        SetAim (null);
    }

    /// <summary>
    /// A target counts as visible when it is within 63 degrees of the turret's forward direction
    /// and its root's first child Renderer is seen by some camera.
    /// </summary>
    bool IsVisible(GameObject go)
    {
        GameObject root = go.transform.root.gameObject;
        Vector3 dir = go.transform.position - transform.position;
        float angle = Vector3.Angle(transform.forward, dir);

        if (angle < 63 && root.GetComponentInChildren<Renderer>().isVisible)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Visible flying-tagged objects take priority. If any of them is visible, the list holds all
    /// flying objects; otherwise it holds EnemyTank objects, or EnemyUnit objects when there are no
    /// enemy tanks.
    /// </summary>
    public void UpdateList()
    {
        bool IsPresent = false; // If there are any flying
        helicopters = new List<GameObject>();
        GameObject[] objs = GameObject.FindGameObjectsWithTag("flying");
        if (objs.Length != 0)
        {
            foreach (GameObject obj in objs)
            {
                if (IsVisible(obj)) // If the missile is seeing any GameObject
                    IsPresent = true;
            }
        }
        GameObject[] soldier = GameObject.FindGameObjectsWithTag("EnemyUnit");
        // If there is nothing in between, then it will find the usual targets
        if (!IsPresent)
        {
            objs = GameObject.FindGameObjectsWithTag("EnemyTank");
            if (objs == null || objs.Length == 0)
                objs = GameObject.FindGameObjectsWithTag("EnemyUnit");
        }
        helicopters.Clear();
        helicopters.AddRange(objs);
    }


    /// <summary>
    /// Sets isLocked unless go is the non-null cTarget, then moves the scale 2% of the way toward
    /// the locked or unlocked size per call. For example, going from 3 toward 2 gives 2.98.
    /// </summary>
    void setScale(GameObject go)
    {
        if (go != cTarget || cTarget == null) 
        { 
            isLocked = true;
        }
		if (isLocked) { 
			AimSprite.transform.localScale = Vector3.Lerp(AimSprite.transform.localScale, AimspriteSmall, 0.02f);
		} else { 
			AimSprite.transform.localScale = Vector3.Lerp(AimSprite.transform.localScale, AimspriteLarge, 0.02f);
		}
    }
}
