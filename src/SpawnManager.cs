/*
 * Holds a fixed catalogue of enemy waves keyed by scenario ID strings. The static SpawnAction
 * lists are built when the type initializes. Each list is wrapped in a SpawnCollection with its
 * Difficulty, and every collection is registered in ALL_COLLECTIONS under an ID constant.
 * GetEnemyCountByID and GetActionListByID look up that dictionary. Both return the shared static
 * objects, so any change a caller makes to a returned list alters that wave for every later
 * lookup.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SpawnManager
{
    // spawn scenario names
    public const string ACTION_SPAWN_TUTORIAL = "SPWN_TUT";
    /// <summary>
    /// These IDs are the keys of ALL_COLLECTIONS, and callers must pass the exact string values.
    /// The EASY, MEDIUM and HARD IDs also carry the SPWN_TUT prefix.
    /// </summary>
    public const String ACTION_SPAWN_TUTORIAL_2 = "SPWN_TUT_2";

    public const String ACTION_SPAWN_EASY = "SPWN_TUT_EASY";
    public const String ACTION_SPAWN_EASY_2 = "SPWN_TUT_EASY_2";

    public const String ACTION_SPAWN_MEDIUM = "SPWN_TUT_MEDIUM";
    public const String ACTION_SPAWN_MEDIUM_2 = "SPWN_TUT_MEDIUM_2";
    public const String ACTION_SPAWN_MEDIUM_3 = "SPWN_TUT_MEDIUM_3";

    public const String ACTION_SPAWN_HARD = "SPWN_TUT_HARD";
    public const String ACTION_SPAWN_HARD_2 = "SPWN_TUT_HARD_2";

    /// <summary>
    /// The positional arguments are enemies, type, speed, pause, health, damage and headshot. So
    /// DOCTOR is one doctor at speed 1.0 with pause 2, 700 health, 5 damage and a headshot boost of
    /// 2.
    /// </summary>
    private static readonly SpawnAction SCARFLETT = new SpawnAction(1, ZombieType.WOMAN_SCRAFLETT, 1.0f, 2f, 100f, 5f, 2f);
    private static readonly SpawnAction MECHANIC = new SpawnAction(1, ZombieType.MECHANIC, 1.0f, 2f, 400f, 5f, 2f);
    private static readonly SpawnAction DOCTOR = new SpawnAction(1, ZombieType.DOCTOR, 1.0f, 2f, 700f, 5f, 2f);
    private static readonly SpawnAction BURN_VICTIM = new SpawnAction(1, ZombieType.BURN_VICTIM, 1.0f, 2f, 300f, 5f, 2f);
    private static readonly SpawnAction ZBIGNIEW = new SpawnAction(1, ZombieType.ZBIGNIEW, 1.0f, 2f, 200f, 5f, 2f);
    
    /// <summary>
    /// Tutorial wave of five enemies in total, with slow speeds from 0.4 to 0.51, only 10 health,
    /// no pause and a headshot boost of 10.
    /// </summary>
    private static readonly List<SpawnAction> ACTION_TUTORIAL = new List<SpawnAction>() 
    { 
        new SpawnAction() { NumberOfEnemies = 1, Type = ZombieType.MECHANIC, MoveSpeed = 0.4f, PauseFor = 0f, Health = 10f, Damage = 1f, HeadshotBoost = 10f },
        new SpawnAction() { NumberOfEnemies = 1, Type = ZombieType.MECHANIC, MoveSpeed = 0.51f, PauseFor = 0f, Health = 10f, Damage = 1f, HeadshotBoost = 10f },
        new SpawnAction() { NumberOfEnemies = 1, Type = ZombieType.MECHANIC, MoveSpeed = 0.45f, PauseFor = 0f, Health = 10f, Damage = 1f, HeadshotBoost = 10f },
        new SpawnAction() { NumberOfEnemies = 2, Type = ZombieType.BURN_VICTIM, MoveSpeed = 0.5f, PauseFor = 0f, Health = 10f, Damage = 1f, HeadshotBoost = 10f },
    };

    /// <summary>
    /// Six enemies: three ZBIGNIEW with 80 health at rising speeds of 0.75, 0.8 and 0.85, then
    /// three MECHANIC with 40 health.
    /// </summary>
    private static readonly List<SpawnAction> ACTION_TUTORIAL_2 = new List<SpawnAction>() 
    { 
        new SpawnAction() { NumberOfEnemies = 1, Type = ZombieType.ZBIGNIEW, MoveSpeed = 0.75f, PauseFor = 0f, Health = 80f, Damage = 1f, HeadshotBoost = 10f },
        new SpawnAction() { NumberOfEnemies = 1, Type = ZombieType.ZBIGNIEW, MoveSpeed = 0.8f, PauseFor = 0f, Health = 80f, Damage = 1f, HeadshotBoost = 10f },
        new SpawnAction() { NumberOfEnemies = 1, Type = ZombieType.ZBIGNIEW, MoveSpeed = 0.85f, PauseFor = 0f, Health = 80f, Damage = 1f, HeadshotBoost = 10f },
        new SpawnAction() { NumberOfEnemies = 2, Type = ZombieType.MECHANIC, MoveSpeed = 0.8f, PauseFor = 0f, Health = 40f, Damage = 1f, HeadshotBoost = 10f },
        new SpawnAction() { NumberOfEnemies = 1, Type = ZombieType.MECHANIC, MoveSpeed = 0.9f, PauseFor = 0f, Health = 40f, Damage = 1f, HeadshotBoost = 10f },
    };

    /// <summary>
    /// Four groups of five make 20 enemies, and every entry has pause 1 and a headshot boost of 2.
    /// </summary>
    private static readonly List<SpawnAction> ACTION_EASY = new List<SpawnAction>() 
    { 
        new SpawnAction() { NumberOfEnemies = 5, Type = ZombieType.MECHANIC, MoveSpeed = 1.2f, PauseFor = 1f, Health = 140f, Damage = 4f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 5, Type = ZombieType.ZBIGNIEW, MoveSpeed = 1.9f, PauseFor = 1f, Health = 80f, Damage = 4f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 5, Type = ZombieType.WOMAN_SCRAFLETT, MoveSpeed = 1.2f, PauseFor = 1f, Health = 70f, Damage = 5f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 5, Type = ZombieType.ZBIGNIEW, MoveSpeed = 1.3f, PauseFor = 1f, Health = 90f, Damage = 5f, HeadshotBoost = 2f },
    };

    /// <summary>
    /// 30 enemies. Health ranges from 100 to 200 here, against 70 to 140 in the first easy wave.
    /// </summary>
    private static readonly List<SpawnAction> ACTION_EASY_2 = new List<SpawnAction>() 
    {
        new SpawnAction() { NumberOfEnemies = 10, Type = ZombieType.MECHANIC, MoveSpeed = 1.3f, PauseFor = 1f, Health = 200f, Damage = 4f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 10, Type = ZombieType.BURN_VICTIM, MoveSpeed = 1.3f, PauseFor = 1f, Health = 150f, Damage = 4f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 5, Type = ZombieType.WOMAN_SCRAFLETT, MoveSpeed = 1.4f, PauseFor = 1f, Health = 100f, Damage = 5f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 5, Type = ZombieType.ZBIGNIEW, MoveSpeed = 1.2f, PauseFor = 1f, Health = 120f, Damage = 5f, HeadshotBoost = 2f },
    };

    /// <summary>
    /// 23 enemies. The DOCTOR groups trade slow speeds of 0.66 and 0.6 for 550 and 600 health and
    /// higher headshot boosts of 4 and 5.
    /// </summary>
    private static readonly List<SpawnAction> ACTION_MEDIUM = new List<SpawnAction>() 
    {
        new SpawnAction() { NumberOfEnemies = 2, Type = ZombieType.MECHANIC, MoveSpeed = 1.2f, PauseFor = 1f, Health = 300f, Damage = 6f, HeadshotBoost = 3f },
        new SpawnAction() { NumberOfEnemies = 3, Type = ZombieType.DOCTOR, MoveSpeed = 0.66f, PauseFor = 1f, Health = 550f, Damage = 5f, HeadshotBoost = 4f },
        new SpawnAction() { NumberOfEnemies = 10, Type = ZombieType.ZBIGNIEW, MoveSpeed = 1.3f, PauseFor = 1f, Health = 200f, Damage = 7f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 3, Type = ZombieType.DOCTOR, MoveSpeed = 0.6f, PauseFor = 1f, Health = 600f, Damage = 10f, HeadshotBoost = 5f },
        new SpawnAction() { NumberOfEnemies = 5, Type = ZombieType.ZBIGNIEW, MoveSpeed = 1.9f, PauseFor = 1f, Health = 120f, Damage = 10f, HeadshotBoost = 2f },
    };

    /// <summary>
    /// 35 enemies, including ten DOCTOR at the faster speed of 1.22 but with only 200 health.
    /// </summary>
    private static readonly List<SpawnAction> ACTION_MEDIUM_2 = new List<SpawnAction>() 
    {
        new SpawnAction() { NumberOfEnemies = 5, Type = ZombieType.MECHANIC, MoveSpeed = 1.2f, PauseFor = 1f, Health = 90f, Damage = 6f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 5, Type = ZombieType.ZBIGNIEW, MoveSpeed = 1.1f, PauseFor = 1f, Health = 150f, Damage = 5f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 10, Type = ZombieType.WOMAN_SCRAFLETT, MoveSpeed = 1.3f, PauseFor = 1f, Health = 90f, Damage = 7f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 10, Type = ZombieType.DOCTOR, MoveSpeed = 1.22f, PauseFor = 1f, Health = 200f, Damage = 10f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 5, Type = ZombieType.ZBIGNIEW, MoveSpeed = 1.9f, PauseFor = 1f, Health = 120f, Damage = 10f, HeadshotBoost = 2f },
    };

    /// <summary>
    /// 70 enemies, the largest medium wave. It has no DOCTOR, and it has two BURN_VICTIM groups of
    /// 20 and 10.
    /// </summary>
    private static readonly List<SpawnAction> ACTION_MEDIUM_3 = new List<SpawnAction>() 
    {
        new SpawnAction() { NumberOfEnemies = 10, Type = ZombieType.MECHANIC, MoveSpeed = 1.5f, PauseFor = 1f, Health = 90f, Damage = 6f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 10, Type = ZombieType.ZBIGNIEW, MoveSpeed = 1.7f, PauseFor = 1f, Health = 150f, Damage = 5f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 20, Type = ZombieType.WOMAN_SCRAFLETT, MoveSpeed = 1.7f, PauseFor = 1f, Health = 130f, Damage = 7f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 20, Type = ZombieType.BURN_VICTIM, MoveSpeed = 1.2f, PauseFor = 1f, Health = 120f, Damage = 10f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 10, Type = ZombieType.BURN_VICTIM, MoveSpeed = 1.9f, PauseFor = 1f, Health = 120f, Damage = 10f, HeadshotBoost = 2f },
    };

    /// <summary>
    /// 50 enemies, ten of each type, with MECHANIC at 1000 health.
    /// </summary>
    private static readonly List<SpawnAction> ACTION_HARD = new List<SpawnAction>() 
    {
        new SpawnAction() { NumberOfEnemies = 10, Type = ZombieType.MECHANIC, MoveSpeed = 1.1f, PauseFor = 1f, Health = 1000f, Damage = 10f, HeadshotBoost = 4f },
        new SpawnAction() { NumberOfEnemies = 10, Type = ZombieType.ZBIGNIEW, MoveSpeed = 1.2f, PauseFor = 1f, Health = 220f, Damage = 5f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 10, Type = ZombieType.DOCTOR, MoveSpeed = 0.7f, PauseFor = 1f, Health = 730f, Damage = 10f, HeadshotBoost = 4f },
        new SpawnAction() { NumberOfEnemies = 10, Type = ZombieType.BURN_VICTIM, MoveSpeed = 0.8f, PauseFor = 1f, Health = 420f, Damage = 10f, HeadshotBoost = 3f },
        new SpawnAction() { NumberOfEnemies = 10, Type = ZombieType.WOMAN_SCRAFLETT, MoveSpeed = 1.5f, PauseFor = 1f, Health = 200f, Damage = 5f, HeadshotBoost = 2f },
    };
    
    /// <summary>
    /// 58 enemies. It includes four MECHANIC at 3500 health and four DOCTOR dealing 70 damage. Its
    /// BURN_VICTIM group is the only non-tutorial entry with a pause other than 1, at 0.9.
    /// </summary>
    private static readonly List<SpawnAction> ACTION_HARD_2 = new List<SpawnAction>() 
    {
        new SpawnAction() { NumberOfEnemies = 4, Type = ZombieType.MECHANIC, MoveSpeed = 0.4f, PauseFor = 1f, Health = 3500f, Damage = 25f, HeadshotBoost = 4f },
        new SpawnAction() { NumberOfEnemies = 20, Type = ZombieType.ZBIGNIEW, MoveSpeed = 1.2f, PauseFor = 1f, Health = 800f, Damage = 10f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 4, Type = ZombieType.DOCTOR, MoveSpeed = 0.7f, PauseFor = 1f, Health = 2500f, Damage = 70f, HeadshotBoost = 4f },
        new SpawnAction() { NumberOfEnemies = 15, Type = ZombieType.BURN_VICTIM, MoveSpeed = 0.8f, PauseFor = 0.9f, Health = 600f, Damage = 8f, HeadshotBoost = 2f },
        new SpawnAction() { NumberOfEnemies = 15, Type = ZombieType.WOMAN_SCRAFLETT, MoveSpeed = 1.5f, PauseFor = 1f, Health = 400f, Damage = 5f, HeadshotBoost = 2f },
    };

    /// <summary>
    /// Each collection keeps a reference to its static list, not a copy, so the list and the
    /// collection always show the same actions.
    /// </summary>
    private static readonly SpawnCollection COLLECTION_TUTORIAL = new SpawnCollection(ACTION_TUTORIAL, Difficulty.TUTORIAL);
    private static readonly SpawnCollection COLLECTION_TUTORIAL_2 = new SpawnCollection(ACTION_TUTORIAL_2, Difficulty.TUTORIAL);

    private static readonly SpawnCollection COLLECTION_EASY = new SpawnCollection(ACTION_EASY, Difficulty.EASY);
    private static readonly SpawnCollection COLLECTION_EASY_2 = new SpawnCollection(ACTION_EASY_2, Difficulty.EASY);

    private static readonly SpawnCollection COLLECTION_MEDIUM = new SpawnCollection(ACTION_MEDIUM, Difficulty.MEDIUM);
    private static readonly SpawnCollection COLLECTION_MEDIUM_2 = new SpawnCollection(ACTION_MEDIUM_2, Difficulty.MEDIUM);
    private static readonly SpawnCollection COLLECTION_MEDIUM_3 = new SpawnCollection(ACTION_MEDIUM_3, Difficulty.MEDIUM);

    private static readonly SpawnCollection COLLECTION_HARD = new SpawnCollection(ACTION_HARD, Difficulty.HARD);
    private static readonly SpawnCollection COLLECTION_HARD_2 = new SpawnCollection(ACTION_HARD_2, Difficulty.HARD);

    /// <summary>
    /// The collection initializer calls Add, so a repeated key would throw while the type
    /// initializes and leave SpawnManager unusable. Every key here is distinct.
    /// </summary>
    public static readonly Dictionary<String, SpawnCollection> ALL_COLLECTIONS = new Dictionary<string, SpawnCollection>()
    {
        { ACTION_SPAWN_TUTORIAL, COLLECTION_TUTORIAL },
        { ACTION_SPAWN_TUTORIAL_2, COLLECTION_TUTORIAL_2 },

        { ACTION_SPAWN_EASY, COLLECTION_EASY },
        { ACTION_SPAWN_EASY_2, COLLECTION_EASY_2 },

        { ACTION_SPAWN_MEDIUM, COLLECTION_MEDIUM },
        { ACTION_SPAWN_MEDIUM_2, COLLECTION_MEDIUM_2 },
        { ACTION_SPAWN_MEDIUM_3, COLLECTION_MEDIUM_3 },

        { ACTION_SPAWN_HARD, COLLECTION_HARD },
        { ACTION_SPAWN_HARD_2, COLLECTION_HARD_2 },
    };

    /// <summary>
    /// For example, "SPWN_TUT_HARD_2" returns 4 + 20 + 4 + 15 + 15 = 58. The indexer throws
    /// KeyNotFoundException for an unknown ID and ArgumentNullException for null.
    /// </summary>
    public static int GetEnemyCountByID(String id)
    {
        return ALL_COLLECTIONS[id].GetEnemiesCount();
    }

    /// <summary>
    /// Returns the shared list object itself, so a caller that edits it changes the wave for all
    /// later lookups.
    /// </summary>
    public static List<SpawnAction> GetActionListByID(String id)
    {
        return ALL_COLLECTIONS[id].Actions;
    }
}
