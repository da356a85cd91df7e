using System.Collections.Generic;

/// <summary>
/// The boosts active in one mission, by pickup type, with the changes they make: +20 % damage, 30 %
/// faster fire (fireRate is the delay between shots) and 30 % faster reload.
/// </summary>
public class Boosts
{
    private const float DAMAGE_FACTOR = 1.2f;
    private const float FIRE_DELAY_FACTOR = 0.7f;
    private const float RELOAD_TIME_FACTOR = 0.7f;

    private readonly List<PickupType> active = new List<PickupType>();

    public bool CheckIsActive(PickupType type)
    {
        return active.Contains(type);
    }

    public void SetBoostActive(PickupType type)
    {
        if (!active.Contains(type))
        {
            active.Add(type);
        }
    }

    public float GetIncreasedDamage(PickupType type, float damage)
    {
        return CheckIsActive(type) ? damage * DAMAGE_FACTOR : damage;
    }

    public float GetIncreasedFireRate(PickupType type, float fireRate)
    {
        return CheckIsActive(type) ? fireRate * FIRE_DELAY_FACTOR : fireRate;
    }

    public void SetIncreasedReload(PickupType type, ref WeaponBehavior weapon)
    {
        if (CheckIsActive(type))
        {
            weapon.reloadTime *= RELOAD_TIME_FACTOR;
        }
    }
}
