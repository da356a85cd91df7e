/*
 * Data types for enemy waves. A SpawnAction describes one group of a single ZombieType with its
 * stats, and a SpawnCollection holds an ordered list of them tagged with a Difficulty.
 * SpawnScenario pairs an ID with a number per Difficulty.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SpawnAction
{
	public int NumberOfEnemies;
	public ZombieType Type;
	public float MoveSpeed;
	public float PauseFor;
	public float Health;
	public float Damage;
	public float HeadshotBoost;
	public GameObject Prefab;

    public SpawnAction() { }
    public SpawnAction(int enemies, ZombieType type, float speed, float pause, float health, float dmg, float headshot)
    {
        this.NumberOfEnemies = enemies;
        this.Type = type;
        this.MoveSpeed = speed;
        this.PauseFor = pause;
        this.Health = health;
        this.Damage = dmg;
        this.HeadshotBoost = headshot;
    }
}

public class SpawnScenario
{    
    public Dictionary<Difficulty, double> Scenario;
    public String ID;

    public SpawnScenario(String id, Dictionary<Difficulty, double> scen)
    {
        this.ID = id;
        this.Scenario = scen;
    }
}

public class SpawnCollection
{
    /// <summary>
    /// Actions is always null at this point, so the check always creates a new list. Difficulty
    /// keeps its default enum value.
    /// </summary>
    public SpawnCollection(SpawnAction action) 
    {
        if (this.Actions == null) { this.Actions = new List<SpawnAction>(); }
        this.Actions.Add(action);
    }
    /// <summary>
    /// Keeps the caller's list rather than copying it, and sets Difficulty to TUTORIAL.
    /// </summary>
    public SpawnCollection(List<SpawnAction> list) 
    {
        this.Actions = list;
        this.Difficulty = global::Difficulty.TUTORIAL;
    }
    public SpawnCollection(List<SpawnAction> list, Difficulty diff) 
    {
        this.Actions = list;
        this.Difficulty = diff;
    }

    public List<SpawnAction> Actions { get; private set; }
    public Difficulty Difficulty { get; private set; }

    /// <summary>
    /// Sums NumberOfEnemies over all actions, and a null list gives 0. For example, counts of 1, 1,
    /// 1 and 2 give 5.
    /// </summary>
    public int GetEnemiesCount()
    {
        int count = 0;
        if (this.Actions != null)
        {
            foreach(SpawnAction action in this.Actions){
                count += action.NumberOfEnemies;
            }
        }
        return count;
    }
}
