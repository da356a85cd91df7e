using System;
using Achievements;
using UnityEngine;

/// <summary>
/// The enemy. EnemySpawnPoint activates a zombie, then calls Init, SetStats and maybe SetWaypoint;
/// it walks to the player (or its waypoint) through AICharacterControl and attacks within reach:
/// the animator's "Attack" state, whose AnimEventSystem reports the hit frame. Hits reach it through
/// BodyDamage; a head hit counts as a headshot. Its death counts the kill everywhere the game keeps
/// it, drops cash loot, leaves the body to BodyParts' ragdoll and then to GameManager's despawn.
/// </summary>
public class AIZombie : MonoBehaviour
{
    private const string STATE_RUN = "Run";
    private const string STATE_ATTACK = "Attack";
    /// <summary>Distance from its target at which a zombie stops and attacks.</summary>
    private const float ATTACK_DISTANCE = 1.5f;
    /// <summary>Seconds the body lies as a ragdoll before GameManager despawns it.</summary>
    private const float BODY_SECONDS = 2f;

    private AICharacterControl control;
    private BodyParts bodyParts;
    private Animator animator;
    private Transform target;
    private float health;
    private float damage;
    private float pauseFor;
    private float headshotBoost;
    private bool attacking;
    private float nextAttackTime;
    private bool killedByHeadshot;

    public string ID { get; private set; }
    public bool IsDead { get; private set; }
    public bool CanExplode { get; set; }
    public Vector3 LastAttackPos { get; private set; }

    public void Init()
    {
        do
        {
            ID = name + "_" + Guid.NewGuid().ToString("N");
        } while (!GameManager.Instance.IsIDUnique(ID));

        IsDead = false;
        CanExplode = false;
        attacking = false;
        killedByHeadshot = false;
        control = GetComponent<AICharacterControl>();
        bodyParts = GetComponentInChildren<BodyParts>();
        animator = GetComponent<Animator>();
        control.Init(this);
        GameManager.Instance.AddEnemy(this);
    }

    /// <summary>
    /// pauseFor is the rest after each attack.
    /// </summary>
    public void SetStats(float health, float damage, float moveSpeed, float pauseFor, float headshotBoost, bool spawnOnceOnStart)
    {
        this.health = health;
        this.damage = damage;
        this.pauseFor = pauseFor;
        this.headshotBoost = headshotBoost;
        target = PlayerManager.Instance.transform;
        control.SetAgentSettings(moveSpeed, ATTACK_DISTANCE);
        control.SetTarget(target);
    }

    public void SetWaypoint(AIPlayerAttackWaypoint waypoint)
    {
        target = waypoint.transform;
        control.SetTarget(target);
    }

    void Update()
    {
        if (IsDead || attacking || GameManager.Instance.IsPaused || PlayerManager.Instance.IsDead || target == null)
        {
            return;
        }
        if (Time.time >= nextAttackTime && (target.position - transform.position).magnitude <= ATTACK_DISTANCE + 0.1f)
        {
            attacking = true;
            transform.LookAt(PlayerManager.Instance.transform);
            animator.Play(STATE_ATTACK);
        }
    }

    /// <summary>
    /// Animation events of the attack: the swing's sound, then the hit on the player.
    /// </summary>
    public void CurrentEvent(AnimAction action)
    {
        if (IsDead)
        {
            return;
        }
        if (action == AnimAction.SFX_ATTACK)
        {
            SoundManagerWrapper.PlaySoundAndVector(SoundManagerWrapper.ZOMBIE_ATTACK, transform.position, 1f);
        }
        else if (action == AnimAction.ATTACK)
        {
            PlayerManager.Instance.FPSPlayerObj.ApplyDamage(damage);
        }
    }

    public void EndAnimation()
    {
        if (attacking)
        {
            attacking = false;
            nextAttackTime = Time.time + pauseFor;
            animator.Play(STATE_RUN);
        }
    }

    /// <summary>
    /// An explosion at pos.
    /// </summary>
    public void ApplyDamage(float dmg, Vector3 direction, Vector3 pos, bool canExplode)
    {
        LastAttackPos = pos;
        TakeDamage(dmg, canExplode);
    }

    /// <summary>
    /// A bullet: the collider named like the head bone multiplies the damage by the headshot boost.
    /// </summary>
    public void ApplyDamage(float dmg, Vector3 direction, Vector3 pos, ref RaycastHit hit)
    {
        LastAttackPos = pos;
        bool headshot = bodyParts.GetHitReaction(ref hit, direction) == BodyPartType.HEAD;
        if (headshot)
        {
            dmg *= headshotBoost;
        }
        killedByHeadshot = headshot && health - dmg <= 0;
        TakeDamage(dmg, false);
    }

    private void TakeDamage(float dmg, bool canExplode)
    {
        health -= dmg;
        if (health <= 0)
        {
            CanExplode = canExplode;
            Die();
        }
    }

    public void Die()
    {
        if (IsDead)
        {
            return;
        }
        IsDead = true;
        GameManager.Instance.RemoveEnemy(this);
        control.Stop();
        // The agent would otherwise carry the body on to its last destination.
        control.agent.Stop();
        animator.enabled = false;

        PlayerManager.Instance.AddCurrentKilled();
        PlayerManager.Instance.AddKillStreak();
        UserInfo player = PlayerManager.Instance.CurrentPlayer;
        WeaponInfo weapon = PlayerManager.Instance.CurrentWeponInfo;
        player.TotalKills++;
        player.AchievementMan.IncrementProgress(AchievementRequiredProperty.TOTAL_KILLS, 1);
        player.AchievementMan.IncrementProgressDailyChallenge(AchievementRequiredProperty.DAILY_KILL, 1);
        player.AchievementMan.IncrementProgress(AchievementRequiredProperty.KILL_USING_WEAPON, weapon);
        if (killedByHeadshot)
        {
            player.TotalHeadshots++;
            player.AchievementMan.IncrementProgress(AchievementRequiredProperty.TOTAL_HEADSHOTS, 1);
            player.AchievementMan.IncrementProgressDailyChallenge(AchievementRequiredProperty.DAILY_HEADSHOT, 1);
            player.AchievementMan.IncrementProgress(AchievementRequiredProperty.HEADSHOT_USING_WEAPON, weapon);
            HUDManager.Instance.AddTextHeadShot();
            PlayerManager.Instance.AddCurrentCash(SaveManager.DefaultValues.HEADSHOT_REWARD);
        }

        Transform loot = SpawnPoolWrapper.SpawnAtDefaultRotation("Pickups", "Cash_Pickup_New", transform.position);
        if (loot != null)
        {
            loot.GetComponent<MoneyPickup>().SetCash(GameManager.Instance.GetCashLoot());
        }

        bodyParts.TurnKinmeatic(this, CanExplode);
        if (killedByHeadshot)
        {
            bodyParts.Slice(BodyPartType.HEAD, this);
        }
        Invoke("QueueForDespawn", BODY_SECONDS);
        GameManager.Instance.TriggerQuestTask();
    }

    private void QueueForDespawn()
    {
        GameManager.Instance.Despawn(gameObject);
    }
}
