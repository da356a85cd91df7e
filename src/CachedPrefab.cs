/*
 * Pairs a zombie type with a GameObject prefab and, optionally, the spawn action it belongs to, as
 * a plain holder with public setters.
 */
using UnityEngine;

public class CachedPrefab {
    public ZombieType ZombieType
    {
        get;
        set;
    }
    

    public SpawnAction SpawnAction
    {
        get;
        set;
    }

    public GameObject Prefab
    {
        get;
        set;
    }

    public CachedPrefab()
    {

    }

    /// <summary>
    /// SpawnAction stays null with this overload.
    /// </summary>
    public CachedPrefab(ZombieType zombie, GameObject prefab)
    {
        ZombieType = zombie;
        Prefab = prefab;
    }

    public CachedPrefab(ZombieType zombie, GameObject prefab, SpawnAction action)
    {
        ZombieType = zombie;
        Prefab = prefab;
        SpawnAction = action;
    }
}
