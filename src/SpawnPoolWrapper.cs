/*
 * Static helpers that look up a pool by name in PoolManager.Pools and spawn, despawn or register
 * prefabs in it, so callers pass a pool name and a prefab name, usually from the constants below.
 * Overloads taking a Transform copy its position and, except SpawnAtDefaultRotation, its rotation.
 * Overloads taking a Vector3 spawn with Quaternion.identity. AddToPool builds a PrefabPool,
 * applies SetDefaultSettings to it and then registers it on the named pool.
 */
using UnityEngine;
using PathologicalGames;

public class SpawnPoolWrapper : MonoBehaviour
{
	//particles
	public const string PARTICLES = "Particles";
	public const string PREFAB_BLOOD_EXPLOSION = "Impact_Gore_Alt";
	public const string PREFAB_BLOOD_MYST = "Blood_Myst";
	public const string PREFAB_EXPLOSION = "Explosion04_optimized";

	//pickups
	public const string PICKUPS = "Pickups";
	public const string PREFAB_MINE = "MineNew";
	public const string PREFAB_GRENADE = "Grenade";
	public const string PREFAB_EXPLODING_BARRELL = "ExplodingBarrelNew";
	public const string PREFAB_AMMO = "AmmoPickup";
	public const string PREFAB_HEALTH = "Pickup_Health";
	public const string PREFAB_CASH = "Cash_Pickup_New";

	//enemies
	public const string ENEMIES = "Enemies";
	public const string ZOMBIES = "Zombies";

	//UI
	public const string UI_EXPLODE = "ExplodeUI";

	public static Transform SpawnParticle(string poolName, string particle, Transform t)
	{
		return PoolManager.Pools[poolName].Spawn(particle, t.position, t.rotation);
	}


	public static Transform SpawnParticle(string poolName, string particle, Vector3 pos)
	{
		return PoolManager.Pools[poolName].Spawn(particle, pos, Quaternion.identity);
	}
	
	public static void JustAddToPool(string poolName, Transform prefab)
	{
	}

	/// <summary>
	/// Returns nothing, so use SpawnTransform or the four-argument Spawn when the caller needs the
	/// spawned instance.
	/// </summary>
	public static void Spawn(string poolName, string prefab, Transform t)
	{
		PoolManager.Pools[poolName].Spawn(prefab, t.position, t.rotation);
	}

	public static Transform SpawnAtDefaultRotation(string poolName, string prefab, Transform t)
	{
		return PoolManager.Pools[poolName].Spawn(prefab, t.position, Quaternion.identity);
	}

	public static Transform SpawnAtDefaultRotation(string poolName, string prefab, Vector3 pos)
	{
		return PoolManager.Pools[poolName].Spawn(prefab, pos, Quaternion.identity);
	}

	public static void Spawn(string poolName, string prefab, Vector3 pos)
	{
		PoolManager.Pools[poolName].Spawn(prefab, pos, Quaternion.identity);
	}

	public static Transform SpawnTransform(string poolName, string prefab, Transform t)
	{
		return PoolManager.Pools[poolName].Spawn(prefab, t.position, t.rotation);
	}
	
	public static Transform SpawnTransform(string poolName, string prefab)
	{
		return PoolManager.Pools[poolName].Spawn(prefab);
	}

	public static Transform Spawn(string poolName, string prefab, Vector3 pos, Quaternion rot, Transform parent)
	{
		return PoolManager.Pools[poolName].Spawn(prefab, pos, rot, parent);
	}

	public static Transform Spawn(string poolName, string prefab, Vector3 pos, Quaternion rot)
	{
		return PoolManager.Pools[poolName].Spawn(prefab, pos, rot);
	}

	public static void AddToPool(string pool, Transform prefab)
	{
		PrefabPool p = new PrefabPool(prefab);
		SetDefaultSettings(ref p);
		PoolManager.Pools[pool].CreatePrefabPool(p);
    }
    
    /// <summary>
    /// Pass the name of the pool the instance was spawned from.
    /// </summary>
    public static void Despawn(string poolName, Transform t)
    {
	    PoolManager.Pools[poolName].Despawn(t);
    }

    /// <summary>
    /// Defaults for pools made by AddToPool. Four instances are created up front and the pool is
    /// capped at four. limitFIFO makes a spawn past the cap reuse the oldest live instance instead
    /// of failing. With cullDespawned off, despawned instances are kept rather than destroyed.
    /// </summary>
    private static void SetDefaultSettings(ref PrefabPool prefabPool)
    {
        prefabPool.preloadAmount = 4;
        prefabPool.cullDespawned = false;
        prefabPool.limitInstances = true;
        prefabPool.limitAmount = 4;
        prefabPool.limitFIFO = true;
    }


}
