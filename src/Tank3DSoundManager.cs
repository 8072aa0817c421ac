/*
 * Plays and stops the game's sounds through one AudioSource field per Sound value, picking the
 * source by comparing the requested value against each case in turn. Play does nothing while
 * PreferenceManager reports sound as off, but Stop runs regardless. Any exception thrown inside
 * either method is caught, and only its message is logged.
 */
using UnityEngine;
using System.Collections;

public class Tank3DSoundManager : MonoBehaviour
{
    /// <summary>
    /// Each value maps to the AudioSource field of the same name in Play and Stop.
    /// </summary>
    public enum Sound
    {
        TurretFire,
        TankFire,
        HitExplosion,
        Garage,
        TankMove,
        Purchase,
        GunFire,
        Shield,
        Nos,
        EMP,
        Heal,
        Walk,
        FallImpact,
        ObjectHit

    };

    public AudioSource TurretFire;
    public AudioSource TankFire;
    public AudioSource HitExplosion;
    public AudioSource Garage;
    public AudioSource TankMove;
    public AudioSource Purchase;
    public AudioSource GunFire;
    public AudioSource Shield;
    public AudioSource Nos;
    public AudioSource EMP;
    public AudioSource Heal;
    public AudioSource Walk;
    public AudioSource FallImpact;
    public AudioSource ObjectHit;
    #region Hit in between

    private float MoveVolume = 0.6f;
    #endregion

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Most sounds use PlayOneShot with the source's own clip, so repeated calls overlap. GunFire
    /// and TankMove instead play the source itself and start only when it is not already playing.
    /// </summary>
    public void Play(Sound sound)
    {
        if (!PreferenceManager.getSoundStatus())
            return;

        try
        {
            if (sound == Sound.TurretFire)
            {
                TurretFire.PlayOneShot(TurretFire.clip);
            }

            if (sound == Sound.TankFire)
            {
                TankFire.PlayOneShot(TankFire.clip);
            }

            // GunFire is set to loop and keeps playing until Stop(Sound.GunFire) clears loop and
            // stops it.
            if (sound == Sound.GunFire && GunFire.isPlaying == false)
            {
                GunFire.loop = true;
                GunFire.Play();
            }

            if (sound == Sound.HitExplosion)
            {
                HitExplosion.PlayOneShot(HitExplosion.clip);
            }

            if (sound == Sound.Garage)
            {
                // Garage is not played at once: DelayedPlay plays its clip 0.5 seconds after the
                // call and again 3 seconds later, at 3.5 seconds.
                StartCoroutine(DelayedPlay(Garage, 0.5f, 3f));
            }

            // The check means repeated calls while moving do not restart the clip; whether the
            // clip loops depends on the source's own setting.
            if (sound == Sound.TankMove && TankMove.isPlaying != true)
            {
                TankMove.Play();
            }
            if(sound == Sound.Shield)
            {
                Shield.PlayOneShot(Shield.clip);
            }
            if(sound == Sound.EMP)
            {
                EMP.PlayOneShot(EMP.clip);
            }
            if (sound == Sound.Heal)
            {
                Heal.PlayOneShot(Heal.clip);
            }
            if (sound == Sound.Nos)
            {
                Nos.PlayOneShot(Nos.clip);
            }
            if (sound == Sound.Purchase)
            {
                Purchase.PlayOneShot(Purchase.clip);
            }
            if (sound == Sound.Walk)
            {
                Walk.PlayOneShot(Walk.clip);
            }
            if (sound == Sound.FallImpact)
            {
                FallImpact.PlayOneShot(FallImpact.clip);
            }
            if (sound == Sound.ObjectHit)
            {
                ObjectHit.PlayOneShot(ObjectHit.clip);
            }
        }
        catch(System.Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Plays the source's clip after time seconds and again time2 seconds after that; the parameter
    /// named clip is the AudioSource.
    /// </summary>
    IEnumerator DelayedPlay(AudioSource clip, float time, float time2)
    {
        yield return new WaitForSeconds(time);
        clip.PlayOneShot(clip.clip);
        yield return new WaitForSeconds(time2);
        clip.PlayOneShot(clip.clip);
    }

    /// <summary>
    /// Unlike Play, this ignores the sound preference, so sounds can still be stopped after sound
    /// is turned off.
    /// </summary>
    public void Stop(Sound sound)
    {
        try
        {
            if (sound == Sound.TurretFire)
            {
                TurretFire.Stop();
            }

            if (sound == Sound.TankFire)
            {
                TankFire.Stop();
            }

            if (sound == Sound.HitExplosion)
            {
                HitExplosion.Stop();
            }

            if (sound == Sound.Garage)
            {
                Garage.Stop();
            }

            if (sound == Sound.TankMove)
            {
                TankMove.Stop();
            }

            if (sound == Sound.Purchase)
            {
                Purchase.Stop();
            }

            if (sound == Sound.GunFire)
            {
                // Clearing loop first undoes the looping that Play turns on for GunFire.
                GunFire.loop = false;
                GunFire.Stop();
            }
            if (sound == Sound.Shield)
            {
                Shield.Stop();
            }
            if (sound == Sound.EMP)
            {
                EMP.Stop();
            }
            if (sound == Sound.Heal)
            {
                Heal.Stop();
            }
            if (sound == Sound.Nos)
            {
                Nos.Stop();
            }
            if (sound == Sound.Walk)
            {
                Walk.Stop();
            }
            if (sound == Sound.FallImpact)
            {
                FallImpact.Stop();
            }
            if (sound == Sound.ObjectHit)
            {
                ObjectHit.Stop();
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
    }



}
