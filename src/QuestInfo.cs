/*
 * Holds one quest's saved data: its ID, type, task, reward, difficulty, state and display text,
 * with the DataMember members forming the stored record. Every constructor except the
 * parameterless one first sets the state to INACTIVE and then copies its arguments. Two of them
 * build the task themselves through SetTask, using the enemy count of a spawn collection. The
 * KnownType attributes let a data-contract serializer read and write a KillAmountTask held in the
 * BaseTask field. After construction, state and difficulty change only through their setters, and
 * the ID only through SetQuestID.
 */
#region

using System;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;

#endregion

[DataContract(Namespace = "http://solradex.com/2015/02/deadcombat")]
[KnownType(typeof (KillAmountTask))]
[KnownType(typeof (BaseTask))]
public class QuestInfo
{
    /// <summary>
    /// Read by GetQuestNumber and extended by QuestManager, which appends a running count to it.
    /// </summary>
    [DataMember]
    private string _questID;
    [DataMember]
    private QuestType _questType;
    [DataMember]
    private BaseTask _task;
    [DataMember]
    private Reward _reward;
    [DataMember]
    private Difficulty _difficulty;
    [DataMember]
    private QuestState _state;

    [DataMember]
    public string Title { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public string MapName { get; set; }

    [DataMember]
    public string SpawnCollectionID { get; set; }

    [DataMember]
    public string RecommendedWeaponID { get; set; }

    /// <summary>
    /// Private but marked DataMember, so it is saved with the quest and read back through
    /// GetRequiredWeaponID.
    /// </summary>
    [DataMember]
    private string _requiredWeaponID { get; set; }

    /// <summary>
    /// Has no DataMember attribute, so data-contract serialization does not store it and a loaded
    /// quest has the default false.
    /// </summary>
    private bool _isWeaponRequired { get; set; }

    /// <summary>
    /// Does not call SetInitialState, so _state keeps the enum's default value here.
    /// </summary>
    public QuestInfo()
    {
        //needed for serialization
    }

    /// <summary>
    /// Difficulty is not set here and keeps its enum default.
    /// </summary>
    public QuestInfo(string qId, QuestType type, Reward reward, BaseTask task)
    {
        SetInitialState();
        _questID = qId;
        _questType = type;
        _reward = reward;
        _task = task;
    }

    public QuestInfo(string qId, QuestType type, Difficulty diff, Reward reward, BaseTask task)
    {
        SetInitialState();
        _questID = qId;
        _questType = type;
        _reward = reward;
        _task = task;
        _difficulty = diff;
    }

    public QuestInfo(string qId, QuestType type, Difficulty diff, Reward reward, BaseTask task, string title,
        string description)
    {
        SetInitialState();
        _questID = qId;
        _questType = type;
        _reward = reward;
        _task = task;
        Title = title;
        _difficulty = diff;
        Description = description;
    }

    public QuestInfo(string qId, QuestType type, Difficulty diff, Reward reward, BaseTask task, string title,
        string description, string mapName, string recommmendedWeapon)
    {
        SetInitialState();
        _questID = qId;
        _questType = type;
        _reward = reward;
        _task = task;
        _difficulty = diff;
        Title = title;
        Description = description;
        MapName = mapName;
        RecommendedWeaponID = recommmendedWeapon;
    }

    public QuestInfo(string qId, QuestType type, Difficulty diff, Reward reward, BaseTask task, string title,
        string description, string reqWeapon, bool isWeaponReq, string mapName)
    {
        SetInitialState();
        _questID = qId;
        _questType = type;
        _reward = reward;
        _task = task;
        Title = title;
        _difficulty = diff;
        Description = description;
        MapName = mapName;
        _requiredWeaponID = reqWeapon;
        _isWeaponRequired = isWeaponReq;
        // A required weapon with a null or empty ID is only logged; the constructor still
        // completes with it missing.
        if (isWeaponReq && String.IsNullOrEmpty(_requiredWeaponID))
        {
            Debug.LogError("QuestInfo constructor: required weapon is null!");
        }
    }

    public QuestInfo(string qId, QuestType type, Difficulty diff, string spawnColID, Reward reward, BaseTask task,
        string title,
        string description, string reqWeapon, bool isWeaponReq, string mapName)
    {
        SetInitialState();
        _questID = qId;
        _questType = type;
        _reward = reward;
        _task = task;
        Title = title;
        _difficulty = diff;
        Description = description;
        MapName = mapName;
        _requiredWeaponID = reqWeapon;
        _isWeaponRequired = isWeaponReq;
        SpawnCollectionID = spawnColID;
        if (isWeaponReq && String.IsNullOrEmpty(_requiredWeaponID))
        {
            Debug.LogError("QuestInfo constructor: required weapon is null!");
        }
    }

    public QuestInfo(string qId, QuestType type, Difficulty diff, string spawnColID, Reward reward, BaseTask task,
        string title,
        string description, string recommendWeapon, string mapName)
    {
        SetInitialState();
        _questID = qId;
        _questType = type;
        _reward = reward;
        _task = task;
        Title = title;
        _difficulty = diff;
        Description = description;
        MapName = mapName;
        RecommendedWeaponID = recommendWeapon;
        SpawnCollectionID = spawnColID;
    }

    public QuestInfo(string qId, QuestType type, Difficulty diff, string spawnColID, Reward reward, string title,
        string description, string mapName)
    {
        SetInitialState();
        // When spawnColID is null or empty, or the type is not HUNT, MAIN or TUTORIAL, no task is
        // made and the task stays null.
        SetTask(type, spawnColID);
        _questID = qId;
        _questType = type;
        _reward = reward;
        if (!string.IsNullOrEmpty(title))
        {
            Title = title;
        }
        else
        {
                // When QuestManager appends a count to the title, the trailing space gives titles
                // such as "MISSION 3".
                Title = "MISSION ";
        }
        _difficulty = diff;
        Description = description;
        MapName = mapName;
        SpawnCollectionID = spawnColID;
    }

    public QuestInfo(string qId, QuestType type, Difficulty diff, string spawnColID, Reward reward, string description,
        string mapName)
    {
        SetInitialState();
        SetTask(type, spawnColID);
        _questID = qId;
        _questType = type;
        _reward = reward;
        Title = "MISSION ";
        _difficulty = diff;
        Description = description;
        MapName = mapName;
        SpawnCollectionID = spawnColID;
    }

    public QuestInfo(string qId, QuestType type, Difficulty diff, string spawnColID, Reward reward, BaseTask task,
        string title, string description, string mapName)
    {
        SetInitialState();
        _questID = qId;
        _questType = type;
        _reward = reward;
        _task = task;
        Title = title;
        _difficulty = diff;
        Description = description;
        MapName = mapName;
        SpawnCollectionID = spawnColID;
    }

    public QuestState GetState()
    {
        return _state;
    }

    public void SetState(QuestState state)
    {
        _state = state;
    }

    public Difficulty GetDifficulty()
    {
        return _difficulty;
    }

    public void SetDifficulty(Difficulty diff)
    {
        _difficulty = diff;
    }

    public string GetQuestID()
    {
        return _questID;
    }

    /// <summary>
    ///     parses quest number from quest id, requires consistent format of "eg. _1" , _2 etc. on the end of the quest id
    /// </summary>
    /// <returns></returns>
    public int GetQuestNumber()
    {
        // With no underscore the result stays -1. Otherwise only the segment after the first
        // underscore is parsed, so "HUNT_3" gives 3, while "A_B_4" parses "B" and Convert.ToInt32
        // throws FormatException. A null ID throws NullReferenceException.
        int parsed = -1;
        if (_questID.Split('_').Length > 1)
        {
            parsed = Convert.ToInt32(_questID.Split('_')[1]);
        }

        return parsed;
    }

    public void SetQuestID(string id)
    {
        _questID = id;
    }

    public Reward GetReward()
    {
        return _reward;
    }

    public BaseTask GetTask()
    {
        return _task;
    }

    public QuestType GetQuestType()
    {
        return _questType;
    }

    public string GetRequiredWeaponID()
    {
        return _requiredWeaponID;
    }


    /// <summary>
    /// Gives every quest built with arguments the same INACTIVE starting state.
    /// </summary>
    private void SetInitialState()
    {
        _state = QuestState.INACTIVE;
    }

    /// <summary>
    /// The kill target is the enemy count SpawnManager reports for the collection. HUNT, MAIN and
    /// TUTORIAL all create the same kind of task, and TUTORIAL only adds a log line.
    /// </summary>
    private void SetTask(QuestType type, string spawnColID)
    {
        if (!string.IsNullOrEmpty(spawnColID))
        {
            if (type == QuestType.HUNT || type == QuestType.MAIN)
            {
                _task = new KillAmountTask(SpawnManager.GetEnemyCountByID(spawnColID));
            }
            else if (type == QuestType.TUTORIAL)
            {
                Debug.Log("spawnColID: " + spawnColID);
                _task = new KillAmountTask(SpawnManager.GetEnemyCountByID(spawnColID));
            }
        }
        else
        {
            // Logs and returns, leaving _task as it was.
            Debug.LogError("QuestInfo: constructor parameter spawnColID is null!");
            return;
        }
    }
}
