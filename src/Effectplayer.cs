/*
 * Plays a set of particle effects and projectile objects on demand with delays, and can shake the
 * camera repeatedly. Start caches and stops the effects' particle systems and hides the
 * projectiles. Activate then starts one coroutine per effect and per projectile and schedules the
 * big and small shake loops through Invoke. The two shake loops share the shaking flag and
 * shakeCounter, so they hold each other off and count toward one limit.
 */
using UnityEngine;
using System.Collections;

public class Effectplayer : MonoBehaviour {
    public GameObject[] usedEffects;
    public GameObject[] usedProjectiles;
    ParticleSystem[] effectSystem;
    ParticleSystem[] projectileSys;

    public float delayMin;
    public float delayMax;
    public float projectileExpiration;
    public float[] individualDelay;
    public float[] projectileDelay;

    float useDelay;
    //Shake the camera
    public bool CameraShaker;
    public float smallShakeInterval;
    public float bigShakeInterval;
    public float randomizeShakeAmountMin;
    public float randomizeShakeAmountMax;
    public int shakeAmountLimit;

    float randomize;
    int shakeCounter;
    bool shaking;
    // Use this for initialization
    void Start () {
        effectSystem = new ParticleSystem[usedEffects.Length];
        projectileSys = new ParticleSystem[usedProjectiles.Length];
        for (int i = 0; i < usedEffects.Length; i ++)
        {
            effectSystem[i] = usedEffects[i].GetComponent<ParticleSystem>();
            effectSystem[i].Stop();
        }
        for(int i = 0; i < usedProjectiles.Length; i ++)
        {
            projectileSys[i] = usedProjectiles[i].GetComponentInChildren<ParticleSystem>();
            usedProjectiles[i].SetActive(false);
        }
	}

    public void Activate()
    {
        //Play the particle effects
        for (int i = 0; i < effectSystem.Length; i++)
        {
            // Per-effect delays are used only when their count matches the effects; otherwise each
            // effect gets its own random delay between delayMin and delayMax.
            if(individualDelay.Length == 0 || individualDelay.Length != effectSystem.Length )
            {
                useDelay = Random.Range(delayMin, delayMax);

            }
            else
            {
                useDelay = individualDelay[i];
            }
            StartCoroutine(PlayEffect(effectSystem[i], useDelay));
        }
        if (CameraShaker)
        {
            if (bigShakeInterval > 0)
                Invoke("BigShakeCamera", bigShakeInterval);
            if (smallShakeInterval > 0)
                Invoke("SmallShakeCamera", smallShakeInterval);
        }

        for (int i = 0; i < usedProjectiles.Length; i ++)
        {
            // projectileDelay is indexed per projectile, so it needs at least as many entries as
            // usedProjectiles.
            StartCoroutine(PlayProjectile(usedProjectiles[i], projectileDelay[i]));
        }
        

    }

    IEnumerator PlayProjectile(GameObject projectile, float delay)
    {
        yield return new WaitForSeconds(delay);
        projectile.SetActive(true);
        StartCoroutine(StopProjectile(projectile));
    }


    /// <summary>
    /// Each projectile is hidden again projectileExpiration seconds after it appears.
    /// </summary>
    IEnumerator StopProjectile(GameObject projectile)
    {
        yield return new WaitForSeconds(projectileExpiration);
        projectile.SetActive(false);
    }

    void BigShakeCamera()
    {
        if (!shaking)
        {
            // With a positive randomizeShakeAmountMin, the next shake comes at a random time
            // around the interval: an interval of 5 with a min of 1 and a max of 2 gives between 4
            // and 7 seconds.
            if(randomizeShakeAmountMin > 0)
            {
                randomize = Random.Range(bigShakeInterval - randomizeShakeAmountMin, bigShakeInterval + randomizeShakeAmountMax);
            }
            else
            {
                randomize = bigShakeInterval;
            }

            shakeCounter++;
            shaking = true;
            // The shaking flag blocks any other shake for one second.
            Invoke("Returnbool", 1f);
            // A limit of 0 repeats forever. With a limit of 3 and only this loop running, the
            // third shake schedules no further shakes; both loops raise the counter.
            if( (shakeAmountLimit > 0 && shakeCounter < shakeAmountLimit) || shakeAmountLimit == 0)
            {
                Invoke("BigShakeCamera", randomize);
            }

            RefCollection.cameraShake.BigShake();
        }
        else
        {
            // While another shake is in progress, this one is dropped and retried in 3 seconds.
            CancelInvoke("BigShakeCamera");
            Invoke("BigShakeCamera", 3);
        }
    }

    void SmallShakeCamera()
    {
        if (!shaking)
        {
            shaking = true;
            if (randomizeShakeAmountMin > 0)
            {
                randomize = Random.Range(smallShakeInterval - randomizeShakeAmountMin, smallShakeInterval + randomizeShakeAmountMax);
            }
            else
            {
                randomize = smallShakeInterval;
            }
            Invoke("Returnbool", 1f);
            shakeCounter++;
            if ((shakeAmountLimit > 0 && shakeCounter < shakeAmountLimit) || shakeAmountLimit == 0)
            {
                Invoke("SmallShakeCamera", randomize);
            }

            RefCollection.cameraShake.ShakeCam();
        }
        else
        {
            CancelInvoke("SmallShakeCamera");
            Invoke("SmallShakeCamera", 3);
        }
    }

    void Returnbool()
    {
        shaking = false;
    }

    IEnumerator PlayEffect(ParticleSystem part, float delay)
    {
        yield return new WaitForSeconds(delay);
        part.Play();
    }
}
