/*
 * Runs an explosive as a grenade, mine or SHOOT_AND_EXPLODE object. Init resets its state,
 * launches grenades and mines along the player's facing and schedules a grenade's detonation.
 * Mines wait in LateUpdate for an enabled enemy to come within TriggerRadius, then detonate after
 * DetonateDelay, while ApplyDamage detonates at once. Detonate spawns the explosion effect,
 * damages BodyDamage colliders in range, hides the object and destroys it after DespawnDelay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplodingObject : MonoBehaviour
{
    public ExplosionObjectType ObjectType;
    public LayerMask blastMask;
    public float Damage;
    public float TriggerRadius;
    public float DetonateDelay;
    public float DespawnDelay;

    bool detonated;
    bool triggered;
    bool lockList;

    Transform myTransf;
    Transform particle;
    Renderer rend;
    Collider col;
    Rigidbody rigid;
    ParticleSystem part;

    bool throwObj;

    public void Init ()
    {
        myTransf = transform;

        if ( ( ObjectType == ExplosionObjectType.MINE || ObjectType == ExplosionObjectType.SHOOT_AND_EXPLODE ) && myTransf != null )
        {
            myTransf.localRotation = Quaternion.Euler (new Vector3 (-90f, 0f, 0f));
        }

        if ( ObjectType == ExplosionObjectType.GRENADE )
        {
            // Scheduled before the flags below are reset, which works because Detonate reads them
            // only when the delay fires.
            ExplodeGrenade ();
        }

        if ( rend == null | col == null )
        {
            rend = GetComponent <Renderer> ();
            col = GetComponent <Collider> ();
        }

        if ( ObjectType == ExplosionObjectType.GRENADE || ObjectType == ExplosionObjectType.MINE )
        {
            rigid = GetComponent <Rigidbody> ();
            part = GetComponentInChildren <ParticleSystem> ();
            // Stopped here and restarted below, so a reused object starts its trail fresh.
            part.Stop ();
            part.enableEmission = false;
        }

        rend.enabled = true;
        col.enabled = true;
        // Clearing the flags lets a reused object trigger and detonate again.
        detonated = false;
        triggered = false;
        lockList = false;

        if ( ObjectType == ExplosionObjectType.GRENADE || ObjectType == ExplosionObjectType.MINE )
        {
            Vector3 forceDir = Singleton <PlayerManager>.Instance.FPSPlayerObj.transform.forward * 100f;
            rigid.useGravity = true;
            rigid.isKinematic = false;
            part.enableEmission = true;
            part.Play ();
            // The force scales with frame time: at a smoothDeltaTime of 0.02 it is 100 × 70 × 0.02
            // = 140 times the forward direction.
            rigid.AddForce (forceDir * 70f * Time.smoothDeltaTime);
        }
    }

    public void Throw ()
    {
        throwObj = true;
        StartCoroutine (StopThrow ());
    }

    public void ExplodeGrenade()
    {
        Invoke ("Detonate", DetonateDelay);
    }

    void Detonate()
    {
        // A call that lands while paused or after the player dies does nothing, and nothing here
        // schedules it again.
        if ( detonated || Singleton <GameManager>.Instance.IsPaused || Singleton <PlayerManager>.Instance.IsDead ) return;

        detonated = true;

        if ( part != null )
        {
            part.enableEmission = false;
            part.Stop ();
        }

        // The effect is placed at ground height 0 under the object.
        particle = SpawnPoolWrapper.SpawnParticle ("Particles", "Explosion04_optimized", new Vector3 (myTransf.position.x, 0f, myTransf.position.z));

        foreach (ParticleSystem p in particle.GetComponentsInChildren <ParticleSystem>())
        {
            if ( p )
                p.playbackSpeed = 1.2f;
        }


       SoundManagerWrapper.PlaySound ("mineExplosion", 1f);

        // Uses the same radius as the mine trigger, and each BodyDamage collider in range takes
        // the full Damage, so an enemy with several colliders in range is hit several times.
        Collider[] cols = Physics.OverlapSphere (myTransf.position, TriggerRadius);

        foreach (Collider c in cols)
        {
            var bodyDamage = c.GetComponent<BodyDamage>();

            if (bodyDamage != null)
            {
                bodyDamage.ApplyDamage (Damage, bodyDamage.Parent.transform.position, myTransf.position, true);
            }
        }

        GetComponent <Renderer> ().enabled = false;
        GetComponent <Collider> ().enabled = false;

        // Calls the Destroy method below by name.
        Invoke ("Destroy", DespawnDelay);
    }

    void Destroy ()
    {
        Destroy (gameObject);
    }

    void Despawn()
    {
        CancelInvoke ("Despawn");
        CancelInvoke ("Detonate");
        SpawnPoolWrapper.Despawn ("Pickups", myTransf);

        if ( particle != null )
            SpawnPoolWrapper.Despawn ("Particles", particle);
    }

    IEnumerator StopThrow ()
    {
        yield return new WaitForSeconds (0.65f);

        throwObj = false;
    }

    void FixedUpdate ()
    {
        if ( throwObj )
        {
            part.enableEmission = true;
            part.Play ();
            rigid.useGravity = true;
            rigid.isKinematic = false;
            // Applied every physics step for 0.65 seconds after Throw, pushing along the player's
            // current facing.
            rigid.AddForce (Singleton <PlayerManager>.Instance.FPSPlayerObj.transform.forward * 70f);
        }
    }

    void LateUpdate()
    {
        if ( !detonated && ObjectType == ExplosionObjectType.MINE && !triggered )
        {
            if (Singleton <GameManager>.Instance.EnemiesList == null) return;

            if ( Singleton<GameManager>.Instance.EnemiesList.Count > 0 )
            {
                foreach ( AIZombie en in Singleton <GameManager>.Instance.EnemiesList )
                {
                    if ( en != null )
                    {
                        if ( en.enabled && DistanceTools.IsWithinDistance (myTransf, en.transform, TriggerRadius))
                        {
                            // Once any enemy is in range, triggered blocks both further checks and
                            // repeat scheduling.
                            if ( !triggered )
                            {
                                Invoke ("Detonate", DetonateDelay);
                                triggered = true;
                            }
                        }
                    }
                }
            }
        }
    }

    public void ApplyDamage(float damage)
    {
        // Re-running Init also schedules a grenade's detonation, but the detonated flag makes that
        // later call return early.
        Init ();
        if ( !detonated ) Detonate ();
    }
}
