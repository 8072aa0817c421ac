/*
 * Applies power-ups collected by the player tank. Nitrous raises forwardTorque for NitrousTimer
 * seconds, EMP freezes enemy tanks within FreezeEffectRadius for FreezeTimer seconds, health adds
 * a share of TotalHealth, and shield sets IsShieldActive and flickers before ending. Durations run
 * through Invoke and coroutines started by name, so a repeat pickup cancels and restarts them
 * rather than stacking.
 */
using UnityEngine;
using System.Collections;

public class PowerUpManager : MonoBehaviour {

    float TorqueIncrease;
    float NitrousTimer = 10f;
    float PercentageIncrease = 70;
    float SteerAngleIncrease;
    float SteerIncrease;

    /// <summary>
    /// Seconds enemy tanks stay frozen after an EMP.
    /// </summary>
    float FreezeTimer = 10f;
    float FreezeEffectRadius = 200f;

    /// <summary>
    /// Rough total life of the shield, including its closing flicker.
    /// </summary>
    float ShieldTimer = 9f;

    float PercentageHealthIncrease = 20;

    public GameObject NitrousEffect;
    public GameObject Shield;
    public GameObject HealEffect;
    public GameObject EmpEffect;

    GameObject[] tanks;

    ArrayList FrozenTanks;


    private MotionBlur blurScript;
    private Tank3DSoundManager soundManager;

    /// <summary>
    /// Raised after OnShieldPicked; it starts as an empty delegate, so raising it with no
    /// subscribers does nothing.
    /// </summary>
    public static event System.Action OnShieldPickedEvent = () => { };

    void Start () {

        soundManager = FindObjectOfType<Tank3DSoundManager>();
        FrozenTanks = new ArrayList();
        blurScript  = FindObjectOfType<MotionBlur>();
    }
	
	

	void Update () {
	
	}

    public void PowerUpAcquired(PickUpItem.PickUpItemEnumeration powerUpType)
    {
        switch (powerUpType)
        {
            case PickUpItem.PickUpItemEnumeration.NOS:
                OnNitrousPicked();
                break;
            case PickUpItem.PickUpItemEnumeration.ROCKETS:
                OnRocketsPicked();
                break;
            case PickUpItem.PickUpItemEnumeration.SHIELD:
                OnShieldPicked();
                OnShieldPickedEvent();
                break;
            case PickUpItem.PickUpItemEnumeration.HEALTH:
                OnHealthPicked();
                break;
            case PickUpItem.PickUpItemEnumeration.EMP:
                OnEMPPicked();
                break;
        }
    }

    //NITROUS
    void OnNitrousPicked()
    {
        ActivateNitrous();

    }

    void ActivateNitrous()
    {
        if (soundManager)
        {
            soundManager.Play(Tank3DSoundManager.Sound.Nos);
        }
        // A pickup while the effect is active only restarts the timer, so torque is raised once:
        // forwardTorque 500 becomes 850, and back to 500 when it ends.
        if (!NitrousEffect.activeSelf)
        {
            // The increase is PercentageIncrease of forwardTorque; DeActivateNitrous takes it back.
            TorqueIncrease = GetComponent<TankController>().forwardTorque * PercentageIncrease / 100;
            GetComponent<TankController>().forwardTorque += TorqueIncrease;
            NitrousEffect.SetActive(true);
            blurScript.enabled  = true;
            Invoke("DeActivateNitrous", NitrousTimer);
        }
        else
        {
            CancelInvoke("DeActivateNitrous");
            Invoke("DeActivateNitrous", NitrousTimer);
        }
    }

    void DeActivateNitrous()
    {
        if (soundManager.Nos.isPlaying)
        {
            soundManager.Stop(Tank3DSoundManager.Sound.Nos);
        }
        // Subtracts exactly the stored boost and turns the effect and blur back off.
        GetComponent<TankController>().forwardTorque -= TorqueIncrease;
        NitrousEffect.SetActive(false);
        blurScript.enabled  = false;
    }


    void OnRocketsPicked()
    {

    }

    //EMP
    void OnEMPPicked()
    {
        // Tanks are found fresh on each EMP, so ones spawned since the last pickup are included.
        tanks = GameObject.FindGameObjectsWithTag("EnemyTank");
        EmpEffect.SetActive(true);

        if (soundManager)
        {
            soundManager.Play(Tank3DSoundManager.Sound.EMP);
        }
        // The visual effect ends after 6 s, separate from the freeze length.
        Invoke("DisableEmpEffect", 6f);

        // Each frozen tank schedules its own Unfreeze. A new EMP cancels the pending ones, so every
        // tank in the list is released FreezeTimer after the latest EMP, and the list is cleared then.
        CancelInvoke("Unfreeze");
        foreach  ( GameObject tank in tanks    )
        {
            float distance = Vector3.Distance(transform.position, tank.transform.position);
            // Distance is measured from this tank; with radius 200, an enemy at 150 is frozen and
            // one at 250 is not.
            if (distance < FreezeEffectRadius)
            {
                tank.GetComponent<EnemyTankAI>().FreezeTank();
                FrozenTanks.Add(tank);
                Invoke("Unfreeze", FreezeTimer);
            }
        }

    }

    void DisableEmpEffect()
    {
        if (soundManager.EMP.isPlaying)
        {
            soundManager.Stop(Tank3DSoundManager.Sound.EMP);
        }
        EmpEffect.SetActive(false);
    }


    void Unfreeze()
    {
        
        foreach ( GameObject tank in FrozenTanks)
        {
            
            // Tanks destroyed while frozen compare as false and are skipped.
            if (tank)
            {
                tank.GetComponent<EnemyTankAI>().UnFreezeTank();
            }
        }
        FrozenTanks.Clear();
    }

    //HEALTH
    void OnHealthPicked()
    {

        HealEffect.SetActive(true);
        if (soundManager)
        {
            soundManager.Play(Tank3DSoundManager.Sound.Heal);
        }
        Invoke("DisableHealEffect", 5f);

        // Adds PercentageHealthIncrease of TotalHealth, then clamps: total 100 and health 90 give
        // 110, clamped to 100.
        GetComponent<HealthController>().health += GetComponent<HealthController>().TotalHealth * (PercentageHealthIncrease / 100);
        GetComponent<HealthController>().health  = Mathf.Clamp( GetComponent<HealthController>().health,  0, GetComponent<HealthController>().TotalHealth);
    }

    void DisableHealEffect()
    {
        if (soundManager.Heal.isPlaying)
        {
            soundManager.Stop(Tank3DSoundManager.Sound.Heal);
        }
        HealEffect.SetActive(false);
    }

    //SHIELD 
    void OnShieldPicked()
    {
        ActivateShield();
    }


    void ActivateShield()
    {
        if (soundManager)
        {
            soundManager.Play(Tank3DSoundManager.Sound.Shield);
        }
        if (!Shield.activeInHierarchy)
        {
            // A pickup while a flicker has the shield off stops that flicker too.
            StopCoroutine("flickerShield");
            GetComponent<HealthController>().IsShieldActive = true;
            Shield.SetActive(true);
            StartCoroutine("flickerShield");
        }
        else
        {
            // Shield still showing: the flicker restarts, so its timing counts from this pickup.
            StopCoroutine("flickerShield");
            CancelInvoke("DeActivateShield");
            StartCoroutine("flickerShield");
        }
    }

    IEnumerator flickerShield()
    {
        
        // With 9 s this waits 7.2 s; the roughly 1.8 s of flicker below brings the total near
        // ShieldTimer.
        yield return new WaitForSeconds(ShieldTimer - 1.8f);
        // i steps by 0.1 per on/off cycle, with 0.2 s cycles while i is at most 0.7 and 0.1 s
        // cycles after, so the flicker speeds up near the end and leaves the shield hidden.
        for (float i = 0f; i < 1f; )
        {
            if (i <= 0.7)
            {
                Shield.SetActive(true);
                yield return new WaitForSeconds(0.1f);
                Shield.SetActive(false);
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                Shield.SetActive(true);
                yield return new WaitForSeconds(0.05f);
                Shield.SetActive(false);
                yield return new WaitForSeconds(0.05f);
            }

            
            i += 0.1f;
        }

        if (soundManager.Shield.isPlaying)
        {
            soundManager.Stop(Tank3DSoundManager.Sound.Shield);
        }
        // Protection ends only here, after the flicker, about ShieldTimer after the pickup.
        GetComponent<HealthController>().IsShieldActive = false;
    }

    void DeActivateShield()
    {
        // Starts the flicker, which ends protection when it finishes.
        StartCoroutine("flickerShield");
    }

}
