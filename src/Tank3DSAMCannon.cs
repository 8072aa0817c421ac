/*
 * Runs one rocket strike each time it is enabled: the barrel recoils, a rocket climbs ShootHeight
 * straight up, turns toward the player and dives while a warning disc marks the player's x and z.
 * After TimeBetweenFire it enables every other cannon under the same parent and disables itself,
 * so each sibling starts its own strike through OnEnable and cannons under one parent take turns.
 * IsFiring stays true from the start of the strike until the dive ends, and Deactivate waits on
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Tank3DSAMCannon : MonoBehaviour
{
    public GameObject BulletPrefab;
    public float ShootHeight;
    public float TimeBetweenFire;
    public float LaunchSpeed;
    public float StrikeSpeed;
    public GameObject FireEffect;
    private Transform Player;
    public Transform WarningDisc;
    private Transform Target;
    public GameObject Barrel;
    public bool IsFiring = false;
    
    public GameObject temp;


    void Start()
    {
        temp = GameObject.FindGameObjectWithTag("PlayerTank");
        if (temp != null)
        {
            Player = temp.transform;
        }
    }

    // Update is called once per frame
    void Update()
    {


    }

    void OnEnable()
    {
        StartCoroutine("FireRoutine");
    }

    void OnDisable()
    {
    }

    IEnumerator FireRoutine()
    {
        float Recoil = 1f;
        float RecoilTime = 0.25f;
        IsFiring = true;
        // Do Recoil
        LeanTween.moveLocalY(Barrel, Barrel.transform.localPosition.y - Recoil, RecoilTime/2f).setOnComplete(
            ()=>{

                // Runs once the downward half finishes, so the barrel drops by Recoil and returns
                // within RecoilTime in total.
                LeanTween.moveLocalY(Barrel,Barrel.transform.localPosition.y + Recoil,RecoilTime/2f);                   
            });

        // Euler(-90, 0, 0) turns the rocket so that its forward axis points straight up for the
        // climb.
        GameObject rocket = Instantiate(BulletPrefab, transform.position, Quaternion.Euler(Vector3.left * 90f)) as GameObject;
        GameObject fireEffect = Instantiate(FireEffect, transform.position, Quaternion.Euler(Vector3.right * 90f)) as GameObject;
        Vector3 targetHeightVector = rocket.transform.position + Vector3.up * ShootHeight;
        float targetAttainedThreshold = 2f;
        RocketScript localRocketScript = rocket.GetComponent<RocketScript>();
        // RocketScript stays off during the climb and is turned on only once the rocket faces the
        // player.
        localRocketScript.enabled = false;
        // The climb ends once the rocket is within 2 units of the point ShootHeight above its
        // spawn.
        while (Vector3.Distance(rocket.transform.position, targetHeightVector) > targetAttainedThreshold)
        {
            rocket.transform.Translate(rocket.transform.forward * LaunchSpeed * Time.deltaTime, Space.World);
            yield return new WaitForEndOfFrame();
        }
        rocket.transform.LookAt(Player);
        // Show target marker
        if (Player != null && WarningDisc != null)
        {
            WarningDisc.gameObject.SetActive(true);
            WarningDisc.renderer.enabled = true;
            // The disc keeps its own height and takes only the player's x and z.
            WarningDisc.position = new Vector3(Player.transform.position.x, WarningDisc.position.y, Player.transform.position.z);
        }
        localRocketScript.enabled = true;

        // The dive ends when the rocket is destroyed or drops to the height BlinkScript gives
        // the disc.
        while (rocket != null && rocket.transform.position.y > BlinkScript.WarningDiscHeight)
        {
            rocket.transform.Translate(rocket.transform.forward * StrikeSpeed * Time.deltaTime, Space.World);
            yield return new WaitForEndOfFrame();
        }
        if (WarningDisc)
        {
            WarningDisc.gameObject.SetActive(false);
        }
        IsFiring = false;
        yield return new WaitForSeconds(TimeBetweenFire);

        EnableSiblingCannon();
    }
    void EnableSiblingCannon()
    {
        Tank3DSAMCannon[] siblings = transform.parent.GetComponentsInChildren<Tank3DSAMCannon>();
        foreach(Tank3DSAMCannon cannon in siblings)
        {
            if(cannon != this)
            {
                cannon.enabled = true;
            }
        }
        enabled = false;
    }
    public void Deactivate()
    {
        StartCoroutine(DeactivateAfterFire());
    }

    /// <summary>
    /// Lets a strike already in progress finish before the whole object is deactivated.
    /// </summary>
    IEnumerator DeactivateAfterFire()
    {
        while (IsFiring)
        {
            yield return new WaitForEndOfFrame();
        }
        gameObject.SetActive(false);
    }
}
