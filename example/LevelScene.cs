using UnityEngine;

/// <summary>
/// A level scene (City_1_Day, Hospital_1, Bunker_1): its LevelManager, camera and spawn points.
/// LevelManager.Awake destroys the camera and TO_DESTROY, unparents NormalSpawn's children (the
/// spawn points, which keep themselves across loads) and adds the Game scene. The levels share one
/// layout: the player near the origin, zombies coming from about ten metres ahead, a barrel on
/// their way, the hazards away from the player.
/// </summary>
public static class LevelScene
{
    public static void Build(string name)
    {
        // Made first: LevelManager.Awake reads Camera.main, which must be awake by then.
        GameObject camera = Kit.Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        LevelManager level = Kit.Obj<LevelManager>("LevelManager");
        GameObject normalSpawn = Kit.Obj("NormalSpawn");
        Kit.Set(level, "TO_DESTROY", Kit.Obj("TO_DESTROY"));
        Kit.Set(level, "NormalSpawn", normalSpawn);

        Place(Kit.Obj<PlayerSpawnPoint>("PlayerSpawnPoint", normalSpawn), 0f, 0f, -2f);
        // Zombies of the right-hand point attack from this waypoint, at the player's right.
        AIPlayerAttackWaypoint waypoint = Kit.Obj<AIPlayerAttackWaypoint>("AIPlayerAttackWaypoint");
        Place(waypoint, 1f, 1f, -2f);
        SpawnPoint(normalSpawn, "EnemySpawnPoint", ZombieType.WOMAN_SCRAFLETT, 3f, null, 0f, 10f);
        SpawnPoint(normalSpawn, "EnemySpawnPoint Left", ZombieType.ZBIGNIEW, 4f, null, -7f, 7f);
        SpawnPoint(normalSpawn, "EnemySpawnPoint Right", ZombieType.MECHANIC, 5f, waypoint, 7f, 7f);

        // A barrel in the zombies' way: a shot makes it explode (ExplodingObject.ApplyDamage).
        GameObject barrelPoint = Kit.Obj<BarrellSpawnPoint>("BarrellSpawnPoint").gameObject;
        Place(barrelPoint, 0f, 0f, 6f);
        ExplodingObject barrel = Kit.Obj<ExplodingObject>(SpawnPoolWrapper.PREFAB_EXPLODING_BARRELL, barrelPoint);
        barrel.gameObject.AddComponent<MeshRenderer>();
        barrel.gameObject.AddComponent<BoxCollider>();
        barrel.ObjectType = ExplosionObjectType.SHOOT_AND_EXPLODE;
        barrel.Damage = 300f;
        barrel.TriggerRadius = 5f;
        barrel.DespawnDelay = 2f;

        // Hazards, away from the player: a pit that kills what falls in, and in the bunker a lift.
        Place(Trigger<InstantDeathCollider>("KillZone"), 0f, -20f, 0f);
        if (name == LevelManager.SCENE_BUNKER_1)
        {
            Place(Trigger<ElevatorCrushCollider>("ElevatorCrush"), -12f, 0f, -6f);
        }
    }

    static void SpawnPoint(GameObject parent, string name, ZombieType type, float delay, AIPlayerAttackWaypoint waypoint, float x, float z)
    {
        EnemySpawnPoint point = Kit.Obj<EnemySpawnPoint>(name, parent);
        point.ZombieType = type;
        point.Delay = delay;
        point.SpawnOnceOnStart = false;
        Kit.Set(point, "overrideWaypoint", waypoint);
        Place(point, x, 0f, z);
    }

    static GameObject Trigger<T>(string name) where T : Component
    {
        GameObject go = Kit.Obj<T>(name).gameObject;
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static void Place(Component c, float x, float y, float z)
    {
        Place(c.gameObject, x, y, z);
    }

    static void Place(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
    }
}
