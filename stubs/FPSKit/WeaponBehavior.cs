// Stand-in for the WeaponBehavior of this project's modified first-person kit (Realistic FPS Prefab): one weapon's
// magazine and reserve ammo, firing (a bullet, a raycast, the weapon's damage on what it hit), reloading, and the game's
// ammo hooks SetAmmo/SetBulletsLeft on the player object (sent by message name). The two ammo boosts the game does not
// hand over in fields are asked of the game (the Boosts property of the player object's component, its CheckIsActive,
// by name): under NO_RELOAD a shot spends no magazine bullet and nothing reloads, under INFINITE_AMMO a reload spends no
// reserve.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
    // Set by the game when it equips the weapon (PlayerManager.LoadWeaponsResources).
    public ParticleEmitter muzzleSmokeParticles;
    public ParticleEmitter barrelSmokeParticles;
    public GameObject playerObj;
    public GameObject weaponObj;
    public GameObject weaponDropObj;
    public float force;
    public float range = 100f;
    public float damage = 10f;
    public float fireRate = 0.25f;   // seconds between shots
    public float reloadTime = 1.5f;  // seconds
    public int ammo;                 // reserve ammo

    // Set on the weapon prefab by the host (plain values chosen for the stand-in).
    public int bulletsPerClip = 15;
    public int bulletsLeft = -1;     // below 0: a full magazine on Awake
    public bool meleeActive;         // melee weapon: no bullets, hits within range
    public bool unarmed;             // the empty hands: never fires

    public const string BOOST_NO_RELOAD = "NO_RELOAD";
    public const string BOOST_INFINITE_AMMO = "INFINITE_AMMO";

    float lastFireTime = float.NegativeInfinity;
    bool reloading;

    // Per component type: how to read the game's active boost by name (null: the type has none).
    static readonly Dictionary<Type, Func<object, string, bool>> boostReaders = new Dictionary<Type, Func<object, string, bool>>();

    bool IsFirearm => !unarmed && !meleeActive;

    void Awake()
    {
        if (bulletsLeft < 0) bulletsLeft = bulletsPerClip;
    }

    void OnDisable()
    {
        // A weapon put away stops its reload (its coroutine stops with it).
        reloading = false;
    }

    public void AddAmmo(int amount)
    {
        ammo += amount;
        SendAmmoHooks();
    }

    public void Fire()
    {
        if (unarmed || reloading || PlayerDead()) return;
        if (Time.time - lastFireTime < fireRate) return;
        if (bulletsLeft < 0) bulletsLeft = bulletsPerClip;
        if (IsFirearm && bulletsLeft <= 0)
        {
            Reload();
            return;
        }
        lastFireTime = Time.time;
        if (IsFirearm)
        {
            if (!BoostActive(BOOST_NO_RELOAD)) bulletsLeft--;
            if (muzzleSmokeParticles) muzzleSmokeParticles.Emit();
            if (barrelSmokeParticles) barrelSmokeParticles.Emit();
        }
        Shoot();
        if (IsFirearm) SendAmmoHooks();
    }

    public void Reload()
    {
        if (!IsFirearm || reloading || PlayerDead() || !isActiveAndEnabled) return;
        if (bulletsLeft >= bulletsPerClip || BoostActive(BOOST_NO_RELOAD)) return;
        if (ammo <= 0 && !BoostActive(BOOST_INFINITE_AMMO)) return;
        StartCoroutine(ReloadRoutine());
    }

    IEnumerator ReloadRoutine()
    {
        reloading = true;
        yield return new WaitForSeconds(reloadTime);
        reloading = false;
        bool infinite = BoostActive(BOOST_INFINITE_AMMO);
        int moved = infinite ? bulletsPerClip - bulletsLeft : Mathf.Min(bulletsPerClip - bulletsLeft, ammo);
        if (moved <= 0) yield break;
        bulletsLeft += moved;
        if (!infinite) ammo -= moved;
        SendAmmoHooks();
    }

    // Whether the game has the boost of that name (its PickupType) active in this mission: the first component on the
    // player object with a Boosts property whose CheckIsActive takes an enum answers. No such game, no boost.
    bool BoostActive(string boost)
    {
        if (!playerObj) return false;
        foreach (var c in playerObj.GetComponents<MonoBehaviour>())
        {
            var read = BoostReader(c.GetType());
            if (read != null) return read(c, boost);
        }
        return false;
    }

    static Func<object, string, bool> BoostReader(Type type)
    {
        if (boostReaders.TryGetValue(type, out var read)) return read;
        var property = type.GetProperty("Boosts", BindingFlags.Instance | BindingFlags.Public);
        var check = property?.PropertyType.GetMethod("CheckIsActive", BindingFlags.Instance | BindingFlags.Public);
        var parameters = check?.GetParameters();
        if (check != null && check.ReturnType == typeof(bool) && parameters.Length == 1 && parameters[0].ParameterType.IsEnum)
        {
            Type kind = parameters[0].ParameterType;
            read = (component, boost) =>
            {
                object boosts = property.GetValue(component);
                if (boosts == null || !Enum.IsDefined(kind, boost)) return false;
                return (bool)check.Invoke(boosts, new[] { Enum.Parse(kind, boost) });
            };
        }
        boostReaders[type] = read;
        return read;
    }

    // Sends the magazine and reserve to the player object (the game's PlayerManager.SetAmmo/SetBulletsLeft). SetAmmo goes
    // first so the label never pairs a new bullet count with another weapon's empty reserve. Only firearms report:
    // the empty hands and melee weapons have no ammo to show (an empty reserve would make the game auto-buy ammo).
    internal void SendAmmoHooks()
    {
        if (!IsFirearm || !playerObj) return;
        if (bulletsLeft < 0) bulletsLeft = bulletsPerClip;
        playerObj.SendMessage("SetAmmo", ammo, SendMessageOptions.DontRequireReceiver);
        playerObj.SendMessage("SetBulletsLeft", bulletsLeft, SendMessageOptions.DontRequireReceiver);
    }

    bool PlayerDead()
    {
        var player = playerObj ? playerObj.GetComponent<FPSPlayer>() : null;
        return player && player.hitPoints <= 0f;
    }

    // Casts the ray from the main camera (else the player, else the weapon) and applies the damage to what it hit.
    void Shoot()
    {
        var cam = Camera.main;
        Transform from = cam ? cam.transform : playerObj ? playerObj.transform : transform;
        Vector3 direction = from.forward;
        if (!Physics.Raycast(from.position, direction, out RaycastHit hit, range) || !hit.collider) return;
        GameObject target = hit.collider.gameObject;

        // A body part takes ApplyDamage(float, Vector3 direction, Vector3 point, ref RaycastHit).
        foreach (var c in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = FindRayDamage(c.GetType());
            if (m == null) continue;
            var args = new object[] { damage, direction, hit.point, hit };
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return;
        }
        // Anything else (the exploding barrels) takes the ApplyDamage(float) message.
        target.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
    }

    static MethodInfo FindRayDamage(System.Type type)
    {
        foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
        {
            if (m.Name != "ApplyDamage") continue;
            var p = m.GetParameters();
            if (p.Length == 4 && p[0].ParameterType == typeof(float) && p[1].ParameterType == typeof(Vector3)
                && p[2].ParameterType == typeof(Vector3) && p[3].ParameterType == typeof(RaycastHit).MakeByRefType())
                return m;
        }
        return null;
    }
}
