/*
 * Runs one mission scene. Awake places the player, loads the saved current quest, resets a
 * kill-amount task and turns the quest's spawn rules into a shuffled queue of single-enemy
 * actions. Spawn points take actions from that queue, load zombie prefabs by the names in Zombies,
 * and register live enemies by ID in EnemiesList. Kill reports through TriggerQuestTask move the
 * task toward its target, and reaching it starts the mission-end chain: BeginMissionEnd, then
 * FinishGame, then SaveAll and ShowFinished. The pause, death and resume methods share IsPaused
 * and Time.timeScale, and objects passed to Despawn are destroyed one per frame from Update.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameManager : Singleton<GameManager>
{
	public const string PUMPKIN = "Pumpkinhulk_T_Brook";
	public const string WHITE_CLOWN = "Whiteclown_R_Vane";
	public const string ROCKSTAR = "Rockstarzombie_D_Corran";
	public const string SEPPUKU = "Yaku_K_Ember";
	public const string BASEBALL_DUDE = "BaseballDude";
	public const string FAT_KRACIASTY = "FatKraciasty";

	/// <summary>
	/// These five strings are the same ones Init stores as values in Zombies, and those values are
	/// used as resource names under ZombieAnimated/ when prefabs are loaded.
	/// </summary>
	public const string SCARFLETT = "Scarflett";
	public const string DOCTOR = "DoctorMorit";
	public const string BURN_VICTIM = "BurnVictim";
	public const string ZBIGNIEW = "Zbigniew";
	public const string MECHANIC = "Mechanic";

	/// <summary>
	/// StartTutorial and FadeOut both wait this many seconds through WaitForSeconds, so the delay
	/// is in scaled time.
	/// </summary>
	public const float LOAD_DELAY = 2f;

	//Pickup
	public static readonly float PickupDistance = 2.0f;
    /// <summary>
    /// Filled only in Init, with five types, and every prefab lookup goes through it; a type with
    /// no entry yields a null name.
    /// </summary>
    public Dictionary<ZombieType, string> Zombies { get; private set; }
    public List<AIZombie> EnemiesList { get; private set; }
    /// <summary>
    /// Despawn fills this queue, and CleanDespawn destroys at most one object from it per frame.
    /// </summary>
    public Queue<GameObject> DespawnZombies { get; private set; }
    /// <summary>
    /// Stays null when the quest has no spawn collection ID or its action list is not found;
    /// GetNextEnemyFromQueue returns null in that case.
    /// </summary>
    public Queue<SpawnAction> SpawnQueue { get; private set; }
    public QuestInfo CurrentQuest { get; private set; }
    public bool IsSpawning { get; set; }
    /// <summary>
    /// Set by the pause methods and by BeginMissionEnd; only ResumeGame clears it.
    /// </summary>
    public bool IsPaused { get; private set; }
	public bool IsTutorial { get; private set; }
	public bool IsGameEnd { get; private set; }

    public GameObject AICharacter;
    public GameObject Grenade;
    public GameObject Mine;
    [SerializeField]
    GameObject PlayerMain;
    [SerializeField]
    public List<GameObject> Prefabs;
    [SerializeField]
    List<GameObject> CachedPrefabs;
    /// <summary>
    /// Used by GetEnemyPrefab and created by Init or, if still null, by GetEnemyPrefab itself.
    /// </summary>
    List<CachedPrefab> ZombieCacheList;
    [SerializeField]
    GameObject screenFader;
    /// <summary>
    /// Looked up by name in Awake before Init runs; Init skips the kill-count reset and the label
    /// text when this is null.
    /// </summary>
    UILabel lblObjective;

    //DISSOLVE SHADERS-----------------------------------------
    public Shader DissolveShader;
    public Texture2D DissolvePattern;
    public Color DissolveEmissionColor;
    //----------------------------------------

    //Quest finish tweeners
    public TweenAlpha tweenMissionComplete;
    public TweenAlpha tweenMissionFailed;
    public TweenAlpha tweenHUD;

    //-------------------------------------------
    public void Init()
    {
        // Reads the saved quest ID and picks the matching quest. This sets up the task, the zombie
        // name map and the spawn queue, so it must run before Start and before any spawn point
        // asks for enemies.
        string curQuest = SaveManager.GetString(SaveManager.CURRENT_QUEST );
        List<QuestInfo> quests = QuestManager.GetAllQuests();
		if (!string.IsNullOrEmpty(curQuest) && quests != null)
        {
            // Find returns the first quest with that ID, or null, in which case CurrentQuest stays
            // null.
            CurrentQuest = quests.Find(delegate(QuestInfo el)
            {
                return el.GetQuestID() == curQuest;
            });
        }

        if (CurrentQuest != null && lblObjective != null)
        {
            BaseTask taskInfo = CurrentQuest.GetTask();
            // Only a kill-amount task is reset here, and only when the label was found; for a
            // target of 25, the label reads "KILL 25 ZOMBIES".
            if (taskInfo is KillAmountTask)
            {
                (taskInfo as KillAmountTask).SetKilledAmount(0);

                int amount = (taskInfo as KillAmountTask).GetToKillAmount();
                SetObjectiveLabelAmount(amount);
            }
        }

        ZombieCacheList = new List<CachedPrefab>();

        DespawnZombies = new Queue<GameObject>();
        Zombies = new Dictionary<ZombieType, string>();
        Zombies.Add(ZombieType.WOMAN_SCRAFLETT, "Scarflett");
        Zombies.Add(ZombieType.DOCTOR, "DoctorMorit");
        Zombies.Add(ZombieType.ZBIGNIEW, "Zbigniew");
        Zombies.Add(ZombieType.BURN_VICTIM, "BurnVictim");
        Zombies.Add(ZombieType.MECHANIC  , "Mechanic");

        if (CurrentQuest != null && !string.IsNullOrEmpty(CurrentQuest.SpawnCollectionID))
        {
            List<SpawnAction> rules = SpawnManager.GetActionListByID(CurrentQuest.SpawnCollectionID);
            if (rules == null)
            {
                Debug.LogError("Generate spawn list: cannot find action list with id: " + CurrentQuest.SpawnCollectionID);
            }
            else
            {
                SpawnQueue = new Queue<SpawnAction>();
                // The rule groups are shuffled before they are expanded, so each group's enemies
                // stay together. For example, rules A with 3 enemies and B with 2 shuffled to B, A
                // give the queue B, B, A, A, A.
                rules.Shuffle(); //This is in extensions lib
                foreach (SpawnAction s in rules)
                {
                    for (int i = 1; i <= s.NumberOfEnemies; i++)
                    {
                        // Each queued action describes exactly one enemy and copies its group's
                        // type, speed, pause, health, damage and headshot values.
                        SpawnAction action = new SpawnAction(1, s.Type, s.MoveSpeed, s.PauseFor, s.Health, s.Damage, s.HeadshotBoost); //1 enemy.... num of zombies are added together

                        SpawnQueue.Enqueue(action);
                    }
                }
            }
        }
        // A new empty list is made on each Init, so enemies registered before are dropped.
        EnemiesList = new List<AIZombie>();

       
	}

	public void PauseGame()
    {
		// The guard keeps a second pause from reopening the menu; a time scale of 0 stops scaled
		// time and physics until ResumeGame sets it back to 1.
		if (!IsPaused)
        {
            PlayerManager.Instance.FPSPlayerObj.SetCrosshairActive(false);
			IsPaused = true;
			PopupManager.Instance.ShowGameMenu();
			Time.timeScale = 0f;
		}
	}

	/// <summary>
	/// Pauses like PauseGame but opens no menu; ResumeGame(false) would still call HideGameMenu.
	/// </summary>
	public void PauseKeyboardHelp(){
		if (!IsPaused)
		{
			PlayerManager.Instance.FPSPlayerObj.SetCrosshairActive(false);
			IsPaused = true;
			Time.timeScale = 0f;
		}
	}

    /// <summary>
    /// Shows the failure popup instead of the game menu; it is undone with ResumeGame(true).
    /// </summary>
    public void PauseDeath()
    {
        if (!IsPaused)
        {
            PlayerManager.Instance.FPSPlayerObj.SetCrosshairActive(false);
            IsPaused = true;
            PopupManager.Instance.ShowGameFailed();
            Time.timeScale = 0; //change to dead screen
        }
    }

    /// <summary>
    /// Time is slowed to 0.1 before the mission end. The 0.5 s failure delay in InvokeMissionEnd is
    /// scaled, so it lasts about 0.5 / 0.1 = 5 real seconds.
    /// </summary>
    public void FailGame()
    {
        PlayerManager.Instance.SelectNoWeapon();
        Time.timeScale = 0.1f;
        InvokeMissionEnd(true); 
    }
    

    public void ResumeGame(bool fromDead)
    {
        // Does nothing when not paused. The fromDead flag decides which popup is hidden: the death
        // popup or the game menu.
        if (IsPaused)
        {
            IsPaused = false;
			if (fromDead) PopupManager.Instance.HideGameFailed();
			else
            	PopupManager.Instance.HideGameMenu();
            PlayerManager.Instance.FPSPlayerObj.SetCrosshairActive(true);
            Time.timeScale = 1f;
        }
    }

	/// <summary>
	/// Opens the pause menu only outside the editor; once paused, further calls change nothing
	/// because of PauseGame's guard.
	/// </summary>
	void OnApplicationPause() {   
		if (!Application.isEditor) {
			PauseGame ();
		}
	}

    /// <summary>
    /// Destroys the level manager and every spawn point, player spawn point, attack waypoint and
    /// barrel spawn point found in the scene, then loads the level keyed by the current quest's map
    /// name. CurrentQuest must be set.
    /// </summary>
    public void ExitToMainMenu()
    {
        //FIND SPAWNER AND CLEAN UP
        LevelManager lvl = FindObjectOfType<LevelManager>();
        if(lvl != null)
            { Destroy(lvl.gameObject); }

        EnemySpawnPoint[] esps = FindObjectsOfType<EnemySpawnPoint>();
        foreach (EnemySpawnPoint e in esps)
        {
            Destroy(e.gameObject);
        }

        PlayerSpawnPoint[] pSpawn = FindObjectsOfType<PlayerSpawnPoint>();
        foreach (PlayerSpawnPoint pp in pSpawn)
        {
            Destroy(pp.gameObject);
        }

	    AIPlayerAttackWaypoint[] aiWaypoints = FindObjectsOfType<AIPlayerAttackWaypoint>();
        foreach (AIPlayerAttackWaypoint w in aiWaypoints)
        {
            Destroy(w.gameObject);
        }

		BarrellSpawnPoint[] barPoints = FindObjectsOfType<BarrellSpawnPoint>();
		foreach (BarrellSpawnPoint w in barPoints)
		{
			Destroy(w.gameObject);
		}

        UILoadingPanel.Instance.LoadLevel(LevelManager.ICON_NAMES[CurrentQuest.MapName]);
	}

    void OnDestroy()
    {
        // The fader object goes down together with this manager.
        if (screenFader)
        {
            Destroy(screenFader);
        }    
    }

    /// <summary>
    /// The order matters: lightmaps, then the player position, then the label lookup, which Init
    /// needs for its objective text. GameObject.Find returns null when no active object has that
    /// name, and GetComponent would then throw.
    /// </summary>
    void Awake() 
    {
        if (LevelManager.Lightmaps != null)
        {
            LightmapSettings.lightmaps = LevelManager.Lightmaps;
        }

        SetPlayerPosition();
        //QUEST INFO
        lblObjective = GameObject.Find("lblObjective").GetComponent<UILabel>();
        Init();

    }

    void Start()
    {
        // The HUD starts invisible and tweens in. Six scaled seconds later ResetHUDTween turns the
        // same tween around to 1→0, so FadeOutHud can fade the HUD out at mission end.
        tweenHUD.GetComponent<UIPanel>().alpha = 0f;
        tweenHUD.ResetToBeginning();
        tweenHUD.PlayForward();

        StartCoroutine(FadeOut());
        InitSpawnPoints();
        PlayAmbienceAudio();

        Invoke("ResetHUDTween", 6f);

        StartCoroutine(StartTutorial());
    }

	IEnumerator StartTutorial()
	{
		// Runs after the load delay and continues the tutorial only when it is unfinished, marking
		// the game as a tutorial.
		yield return new WaitForSeconds(LOAD_DELAY);
		if (!UITutorialManager.Instance.CheckFinished()) 
		{
		    Debug.Log("GameManager: continue TUTORIAL");
			IsTutorial = true;
			UITutorialManager.Instance.ContinueTutorial()	;
		}	
	}

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(LOAD_DELAY);
		Fader.Instance.FadeOut(1f);
    }

    void ResetHUDTween()
    {
        // Sets up the reverse tween without playing it; FadeOutHud plays it later.
        tweenHUD.gameObject.SetActive(true);
        tweenHUD.from = 1f;
        tweenHUD.to = 0;
        tweenHUD.delay = 0f;
        tweenHUD.ResetToBeginning();
    }

    void PlayAmbienceAudio()
    {
		// Scenes not matched here play no ambience.
		if (LevelManager.LastLoadedScene.Equals("City_1_Day")) 
		{
			SoundManagerWrapper.PlaySound("Ambience", 0.6f);
		}
		else if (LevelManager.LastLoadedScene.Equals("Hospital_1")) 
		{
			SoundManagerWrapper.PlaySound("AbandonedChurch_ZA01.4", 1f);
		}
		else if (LevelManager.LastLoadedScene.Equals("Bunker_1")) 
		{
			SoundManagerWrapper.PlaySound("Ambience", 0.6f);
		}
		else if (LevelManager.LastLoadedScene.Equals("Tutorial")) 
		{
			SoundManagerWrapper.PlaySound("AbandonedChurch_ZA01.4", 0.6f);
		}
    }

    IEnumerator FadeInMissionCompleted()
    {
        // Mission end has already cut time to 0.05, so the wait uses real time. After the banner
        // starts, time drops further to 0.01.
        PlayerManager.Instance.FPSPlayerObj.SetCrosshairActive(false);
        yield return StartCoroutine(WaitRealtime(1.0f));
        SoundManagerWrapper.PlaySound("FadeOutMissionCompleted", 0.9f);
        tweenMissionComplete.ResetToBeginning();
        tweenMissionComplete.PlayForward();
        Time.timeScale = 0.01f;
    }

    IEnumerator FadeInMissionFailed()
    {
        // Same timing as the completed banner, without the sound.
        PlayerManager.Instance.FPSPlayerObj.SetCrosshairActive(false);
        yield return StartCoroutine(WaitRealtime(1.0f));
        tweenMissionFailed.ResetToBeginning();
        tweenMissionFailed.PlayForward();
        Time.timeScale = 0.01f;
    }

	public void HideMissionCompleted()
	{
		tweenMissionComplete.gameObject.SetActive(false);
	}
    IEnumerator FadeOutHud()
    {
       
        // Waits one real second and then plays the HUD tween that ResetHUDTween set to fade from 1
        // to 0.
        yield return StartCoroutine(WaitRealtime(1.0f));
        tweenHUD.gameObject.SetActive(true);
        tweenHUD.ResetToBeginning();
        tweenHUD.PlayForward();
    }

    /// <summary>
    /// Waits in real seconds, as the mission's end slows time down to 0.05 and then 0.01.
    /// </summary>
    IEnumerator WaitRealtime(float seconds)
    {
        float end = Time.unscaledTime + seconds;
        // Yielding null resumes on the next frame, and frames still run when timeScale is 0, so
        // the loop ends on the first frame at or after the end time.
        while (Time.unscaledTime < end)
        {
            yield return null;
        }
    }

    public void InvokeMissionEnd(bool failed)
    {
        // A failure ends after 0.5 scaled seconds and a success after 2, both counted by
        // BeginMissionEnd.
        float endDelay = 0f;

        if (failed){
            endDelay = 0.5f;
        }
        else
        {
            endDelay = 2f;
        }
        StartCoroutine (BeginMissionEnd (failed, endDelay));
    }

	IEnumerator BeginMissionEnd(bool failed, float waitTime)
    {
        // The wait is scaled, so a time scale lowered beforehand, as in FailGame, stretches it in
        // real time.
        yield return new WaitForSeconds(waitTime);

        if (!failed) { BleedBehavior.minBloodAmount = 0; }

        // Hides the objective label's parent; IsPaused is then set, so later pause requests are
        // ignored.
        lblObjective.transform.parent.gameObject.SetActive(false);

        Time.timeScale = 0.05f;
        IsPaused = true;
        FinishGame(failed);
    }

    /// <summary>
    /// Cash is doubled before SaveAll and ShowFinished read it, so both see the same amount. For
    /// example, 75 cash with the boost becomes 150; a success banks 150 and a failure banks 150 / 3
    /// = 50.
    /// </summary>
    private void FinishGame(bool failed)
    {
        PlayerManager.Instance.StopKillStreak();
        PlayerManager.Instance.FPSPlayerObj.SetCrosshairActive(false);
        StartCoroutine(FadeOutHud());
        SoundManagerWrapper.StopSound("heartbeat-02a");
        if (!failed)
        {
            StartCoroutine(FadeInMissionCompleted());
        }
        else
        {
            StartCoroutine(FadeInMissionFailed());
        }

        //Double money boost
        if (PlayerManager.Instance.Boosts.CheckIsActive(PickupType.DOUBLE_MONEY))
        {
            Debug.Log("DOUBLE MONEY: before 2x: " + PlayerManager.Instance.CurrentCash.ToString());
            // The cast drops any fraction before doubling.
            PlayerManager.Instance.SetCash(((int)PlayerManager.Instance.CurrentCash)*2);
            Debug.Log("DOUBLE MONEY: after 2x: " + PlayerManager.Instance.CurrentCash.ToString());
        }
        
        StartCoroutine(ShowFinished(failed));
        SaveAll(failed);
    }

    /// <summary>
    /// Banks loot and achievement progress for both outcomes, with failures getting a third by
    /// integer division, for example 100 → 33. On success it adds the quest rewards, checks for a
    /// level-up after the XP is added and counts the mission. It then stores the weapon and ammo
    /// and saves the player. The quest is marked completed and replaced only after that save.
    /// </summary>
    void SaveAll(bool failed)
    {
        int lootCollected = 0;
        if (!failed)
            lootCollected = (int)PlayerManager.Instance.CurrentCash;
        else
            lootCollected = (int)PlayerManager.Instance.CurrentCash / 3;

        PlayerManager.Instance.CurrentPlayer.SetPlayerStatsModified(true);
        PlayerManager.Instance.CurrentPlayer.AddCoinToInstance(CoinType.CASH, lootCollected);
        PlayerManager.Instance.CurrentPlayer.TotalCashEarned += lootCollected;

        PlayerManager.Instance.CurrentPlayer.AchievementMan.IncrementProgress(Achievements.AchievementRequiredProperty.TOTAL_CASH_EARNED,lootCollected);
        PlayerManager.Instance.CurrentPlayer.AchievementMan.IncrementProgressDailyChallenge(Achievements.AchievementRequiredProperty.DAILY_CASH_EARN, lootCollected);

        if (!failed)
        {
			PlayerManager.Instance.CurrentPlayer.AddCoinToInstance(CoinType.CASH, CurrentQuest.GetReward().GetCash());
			PlayerManager.Instance.CurrentPlayer.AddCoinToInstance(CoinType.GOLD, CurrentQuest.GetReward().GetGold());
			PlayerManager.Instance.CurrentPlayer.AddStatToInstance(UserStat.XP, CurrentQuest.GetReward().GetXP());

            PlayerManager.Instance.CurrentPlayer.CheckNextLevelUp();
            PlayerManager.Instance.CurrentPlayer.MissionsCompleted++;

            PlayerManager.Instance.CurrentPlayer.AchievementMan.IncrementProgress(Achievements.AchievementRequiredProperty.TOTAL_MISSIONS,1);
            PlayerManager.Instance.CurrentPlayer.AchievementMan.IncrementProgress(Achievements.AchievementRequiredProperty.TOTAL_CASH_EARNED, CurrentQuest.GetReward().GetCash());
            PlayerManager.Instance.CurrentPlayer.TotalCashEarned += CurrentQuest.GetReward().GetCash();
            PlayerManager.Instance.CurrentPlayer.AchievementMan.IncrementProgressDailyChallenge(Achievements.AchievementRequiredProperty.DAILY_CASH_EARN, CurrentQuest.GetReward().GetCash());
        }

        //Player weapons, 0 is empty
		int wepNum = PlayerManager.Instance.PlayerWeapons.currentWeapon;

		// Only a non-zero weapon index is stored as the last weapon.
		if (wepNum > 0) {
			PlayerManager.Instance.CurrentPlayer.SetLastWeapon(PlayerManager.Instance.PlayerWeapons.currentWeapon);
		}
        PlayerManager.Instance.SaveAmmoToInventory();

        PlayerManager.Instance.CurrentPlayer.SaveInstanceToDisk(false);
 
        
        if (!failed)
        {
            CurrentQuest.SetState(QuestState.COMPLETED);
          	QuestManager.ReplaceQuest(CurrentQuest.GetQuestID(), CurrentQuest);
        }
    }

    IEnumerator ShowFinished(bool failed)
    {
        // Waits four real seconds so the banners and HUD fade play first. The counters show in the
        // order they are queued.
        yield return StartCoroutine(WaitRealtime(4.0f));
        Queue<PopupWindow.IntCounter> q = new Queue<PopupWindow.IntCounter>();

        if (!failed)
        {
            q.Enqueue(new PopupWindow.IntCounter("lblMoneyFound", 500, (int)PlayerManager.Instance.CurrentCash));
            q.Enqueue(new PopupWindow.IntCounter("lblGoldReward", 500, CurrentQuest.GetReward().GetGold()));
            q.Enqueue(new PopupWindow.IntCounter("lblMissionReward", 500, CurrentQuest.GetReward().GetCash()));
            q.Enqueue(new PopupWindow.IntCounter("lblXpReward", 500, CurrentQuest.GetReward().GetXP()));
        }
        else
        {
            // The failure figures match SaveAll: a third of the cash and no rewards.
            q.Enqueue(new PopupWindow.IntCounter("lblMoneyFound", 500, (int)PlayerManager.Instance.CurrentCash/3));
            q.Enqueue(new PopupWindow.IntCounter("lblGoldReward", 500, 0));
            q.Enqueue(new PopupWindow.IntCounter("lblMissionReward", 500, 0));
            q.Enqueue(new PopupWindow.IntCounter("lblXpReward", 500, 0));
        }

        q.Enqueue(new PopupWindow.IntCounter("lblZombies", 500, (int)PlayerManager.Instance.CurrentKilledZombies));
        PopupManager.Instance.ShowPopupFinished(CurrentQuest.Title, q, failed);
    }

    //Check if there already enough enemies on scene based on rules
    public bool IsEnoughEnemiesAlready()
    {
        // With a target of 20, 17 killed and 3 enemies alive, 3 ≥ 3 gives true. Tasks that are not
        // kill-amount tasks always give false.
        BaseTask taskInfo = CurrentQuest.GetTask();
        KillAmountTask k = taskInfo as KillAmountTask;
        if (k != null)
        {
            int leftToKill = k.GetToKillAmount() - k.GetKilledAmount();
            if (EnemiesList.Count >= leftToKill)
            {
                return true;
            }
        }
        return false;
    }

    public int GetCashLoot()
    {
        int cashloot = 0;
        // Each difficulty maps to its own random range.
        if (CurrentQuest.GetDifficulty() == Difficulty.EASY)
        {
            cashloot = NGUITools.RandomRange(20, 40);
        }
        else if (CurrentQuest.GetDifficulty() == Difficulty.MEDIUM)
        {
            cashloot = NGUITools.RandomRange(45, 60);
        }
        else if (CurrentQuest.GetDifficulty() == Difficulty.HARD)
        {
            cashloot = NGUITools.RandomRange(60, 110);
        }
        else if (CurrentQuest.GetDifficulty() == Difficulty.INSANE)
        {
            cashloot = NGUITools.RandomRange(100, 150);
        }
        else if (CurrentQuest.GetDifficulty() == Difficulty.TUTORIAL)
        {
            cashloot = NGUITools.RandomRange(30, 50);
        }

        // Any difficulty not listed above leaves the loot at 0, and it falls back to 30 here.
        if (cashloot <= 0)
        {
            cashloot = 30;
            Debug.LogWarning("GetCashLoot: loot is 0. Setting to 30, this shouldnt happen");
        }

        return cashloot;
    }

    public void TriggerQuestTask()
    {
        // Each call adds one kill. For a target of 10, the tenth call sets the label to 0 and
        // starts a successful mission end. The label is updated only while the remainder is not
        // negative, and tasks of other types ignore the call.
        BaseTask taskInfo = CurrentQuest.GetTask();
        if (taskInfo is KillAmountTask)
        {
            KillAmountTask tk = taskInfo as KillAmountTask;
            tk.IncreaseKilledAmount();

            int leftToKill = tk.GetToKillAmount() - tk.GetKilledAmount();
            if (leftToKill >= 0)
            {
                SetObjectiveLabelAmount(leftToKill);
            }

            if (tk.GetKilledAmount() >= tk.GetToKillAmount())
            {
                Debug.Log("MISSION COMPLETE");
                InvokeMissionEnd(false);
            }

        }
    }

    void SetObjectiveLabelAmount(int amnt)
    {
        lblObjective.text = "KILL " + amnt.ToString() + " ZOMBIES";
    }

    void InitSpawnPoints()
    {
        // Each enemy spawn point in the scene is initialised once, from Start.
        EnemySpawnPoint[] points = FindObjectsOfType<EnemySpawnPoint>();
        
        foreach (EnemySpawnPoint p in points)
        {
            p.Init();
        }
    }

    void SetPlayerPosition()
    {
        // The player keeps its own height and takes the spawn point's x and z, and the audio
        // object moves to the spawn point. Without a spawn point, mouse rotation is limited to
        // -170 to 60, the player is still activated and an error is logged.
        PlayerSpawnPoint p = FindObjectOfType<PlayerSpawnPoint>();
        if (p != null)
        {
            MasterAudio.Instance.gameObject.transform.position = p.transform.position;
            PlayerMain.transform.position = new Vector3(p.transform.position.x, PlayerMain.transform.position.y, p.transform.position.z);
            PlayerMain.gameObject.SetActive(true);
        }
        else
        {
            SmoothMouseLook m = FindObjectOfType<SmoothMouseLook>();
            if (m != null)
            {
                m.SetAllowedRotation(-170f, 60f);
            }
            PlayerMain.gameObject.SetActive(true);
            Debug.LogError("SetPlayerPosition: player spawn point is null");
        }
    }

    void CleanDespawn()
    {
        // Destroying one object per call spreads the cost of many despawns over several frames.
        if (DespawnZombies != null && DespawnZombies.Count > 0)
        {
            Debug.Log("CleanDespawn objects left " + DespawnZombies.Count);
            Destroy(DespawnZombies.Dequeue());
        }
    }

    public void Despawn(GameObject obj)
    {
        DespawnZombies.Enqueue(obj);
    }

    public string GetZombieName(ZombieType type)
    {
        string ret = string.Empty;
        // TryGetValue sets ret to null when the type is not mapped, so the method returns null
        // after logging.
        Zombies.TryGetValue(type, out ret);

        if (string.IsNullOrEmpty(ret))
        {
            Debug.LogError("GetZombieName ret is null");
        }
        return ret;
    }

    public SpawnAction GetNextEnemyFromQueue()
    {
        SpawnAction ret = null;
		// Returns null once the queue is empty, or when there is none.
		if (SpawnQueue != null && SpawnQueue.Count > 0) {
			// Actions come out in the shuffled order Init built.
			ret = SpawnQueue.Dequeue();

			string zombiePrefab = null;
			Zombies.TryGetValue(ret.Type, out zombiePrefab);
		}

        return ret;
    }

    string TrimObjName(string name)
    {
        return name.Substring(0, name.Length);
    }

    void SetEnemyGameObject(ZombieType type)
    {
        // If an object with the mapped name is already in Prefabs, a copy of it is instantiated
        // and added. Otherwise an inactive instance is loaded from Resources and added.
        if (Prefabs == null)
        {
            Prefabs = new List<GameObject>();
        }

        GameObject ret = null;

        string zombiePrefab = null;
        Zombies.TryGetValue(type, out zombiePrefab);

        //check if enemy is already loaded
        ret = Prefabs.Find(delegate(GameObject el)
        {
            return el.name == zombiePrefab;
        });

        if (ret != null)
        {
            GameObject o = MonoBehaviour.Instantiate(ret);
            o.name = TrimObjName(zombiePrefab);
            Prefabs.Add(o);
        }
        else //cant find in hash, load from resources
        {
            ret = GetZombiePrefabFromResources(type);

            ret.name = TrimObjName(zombiePrefab);
            Prefabs.Add(ret);
        }

    }

    GameObject GetEnemyPrefab(ZombieType type)
    {
        // The first request for a type adds a loaded instance to the cache and returns a new copy
        // of it. Later requests return the cached instance.
        if(ZombieCacheList == null)
        {
            ZombieCacheList = new List<CachedPrefab>();
        }
        CachedPrefab ret = ZombieCacheList.Find(delegate(CachedPrefab el) { return el.ZombieType == type; });

        if (ret == null)
        {
            ZombieCacheList.Add(new CachedPrefab(type, GetZombiePrefabFromResources(type)));
            ret = new CachedPrefab(type, MonoBehaviour.Instantiate(ZombieCacheList.Find(delegate(CachedPrefab el) { return el.ZombieType == type; }).Prefab));
        }
      
        return ret.Prefab;
    }


    public IEnumerator GetZombiePrefabFromResourcesAsync(SpawnAction sp, EnemySpawnPoint spawnPoint)
    {
        // Loads the prefab asynchronously, yields every frame until the load is done, then hands
        // an inactive instance to the spawn point by ref. For an unmapped type the spawn point is
        // never called and only an error is logged.
        GameObject ret = null;

        string zombiePrefab = null;
        Zombies.TryGetValue(sp.Type, out zombiePrefab);
        Debug.Log("ZombiePrefab name: " + zombiePrefab);

        if (zombiePrefab != null)
        {
            ResourceRequest r = Resources.LoadAsync<GameObject>("ZombieAnimated/" + zombiePrefab);
			while(!r.isDone) //if r is not ready yield 0
			{
				yield return 0;
			}
            ret = MonoBehaviour.Instantiate(r.asset) as GameObject;
            ret.SetActive(false);
            spawnPoint.ContinueSpawn(ref ret, sp);
        }

        if (ret == null)
        {
            Debug.LogError("GetZombiePrefabFromResources: ret is null");
        }
    }

    public GameObject GetZombiePrefabFromResources(ZombieType zombie)
    {
        // Returns an inactive instance, or null with an error when the type is not mapped.
        GameObject ret = null;

        string zombiePrefab = null;
        Zombies.TryGetValue(zombie, out zombiePrefab);
        Debug.Log("ZombiePrefab name: " + zombiePrefab);

        if (zombiePrefab != null)
        {   
            ret = MonoBehaviour.Instantiate(Resources.Load<GameObject>("ZombieAnimated/" + zombiePrefab));
            ret.SetActive(false);
        }
      
        if (ret == null)
        {
            Debug.LogError("GetZombiePrefabFromResources: ret is null");
        }
        return ret;
    }

    public void KillAllEnemies()
    {
        // Dies are run over a copy, so the loop does not rely on EnemiesList staying unchanged
        // while each Die runs. CanExplode is set before Die is called.
        Queue<AIZombie> tmp = new Queue<AIZombie>();
        foreach (AIZombie a in EnemiesList)
        {
            tmp.Enqueue(a);
        }
        while (tmp.Count > 0)
        {
            AIZombie en = tmp.Dequeue();
            en.CanExplode = true;
            en.Die();

        }
    }



    public GameObject GetEnemyObject()
    {
        // Returns the first registered enemy, or null when the list is empty or that entry is
        // null.
        if(EnemiesList.Count > 0 && EnemiesList[0] != null)
        {
            return EnemiesList[0].gameObject;
        }

        return null;
    }

    public void AddEnemy(AIZombie enemy)
    {
        // An empty or null ID is logged but the enemy is still added. A duplicate ID is logged and
        // not added.
        if (enemy.ID == null | enemy.ID == string.Empty)
        {
            Debug.LogError("Enemy ID is NULL");
        }

        AIZombie sameIdEnemy = EnemiesList.Find(delegate(AIZombie e) { return e.ID == enemy.ID; });
        if (sameIdEnemy == null)
        {
            EnemiesList.Add(enemy); 
        }
        else
        {
            Debug.LogError("Enemy ID already exists");
        }
    }

    public void RemoveEnemy(AIZombie enemy)
    {
        if (enemy.ID == null | enemy.ID == string.Empty)
        {
            Debug.LogError("Enemy ID is NULL");
        }

        // Matches by ID, not by reference, so any entry with the same ID is removed; an unknown ID
        // changes nothing.
        AIZombie enemyToRemove = EnemiesList.Find(delegate(AIZombie e) { return e.ID == enemy.ID; });
        if (enemyToRemove != null)
        {
            EnemiesList.Remove(enemyToRemove);
        }
    }

    public bool IsIDUnique(string id)
    {
        // Returns false while EnemiesList has not been created yet.
        if (EnemiesList != null)
        {
            AIZombie enemyWithId = EnemiesList.Find(delegate(AIZombie e) { return e.ID == id; });
            if (enemyWithId == null)
            {
                return true;
            }
        }

        return false;
    }

    void Update()
    {
        // Runs the one-per-frame despawn.
        CleanDespawn();
    }
}
