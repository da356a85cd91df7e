/*
 * Runs the main menu scene. Start fades the missions panel in, locks the tutorial buttons for two
 * seconds, and starts Init. Init collects the map buttons, builds the player's UserInfo, loads the
 * quests and puts in-progress quests on the main quest buttons. Timed Invoke calls then check for
 * ads, open pause-time saving and start game services. CurrentPlayer is shared by every method.
 * SaveStats writes it to disk and swaps in a new instance, so any earlier reference points at the
 * old object. Panels opened from the footer hide the footer buttons, and closing the store also
 * saves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using IAP;
using UnityEngine;

/// <summary>
/// Singleton&lt;MenuManager&gt; provides the static Instance that this class itself uses, as in
/// MenuManager.Instance.RefreshStats().
/// </summary>
public class MenuManager : Singleton<MenuManager>
{
    /// <summary>
    /// FadeOut waits this many seconds before starting the fader and also passes it as the fade
    /// length.
    /// </summary>
    private const float FADEOUT_DELAY = 2f;

    /// <summary>
    /// Start sets this tween's UIPanel alpha to 0 first, so the fade-in always plays from
    /// invisible.
    /// </summary>
    [SerializeField] private TweenAlpha missionsTween;
    [SerializeField] private GameObject MissionWindow;
    [SerializeField] private GameObject StoreWindow;
    [SerializeField] private GameObject AchievementWindow;
    [SerializeField] private GameObject DailyChallengeWindow;
    [SerializeField] private GameObject ProfileWindow;
    [SerializeField] private GameObject screenFader;
    [SerializeField] private GameObject btnPlay;
    /// <summary>
    /// ShowHidePanel toggles every Transform found under this object, including the object itself.
    /// </summary>
    [SerializeField] private GameObject footerButtons;
    /// <summary>
    /// Init collects the UIMapElement children of this object, inactive ones included, and
    /// ShowHideMissionsPanel shows or hides it.
    /// </summary>
    [SerializeField] private GameObject Missions;
    [SerializeField] public UISpecialOfferPopup OfferPopup;

    public UIStore MainStore;

    [SerializeField] private UILabel lblCash;
    [SerializeField] private UILabel lblGeld;
    [SerializeField] private UILabel lblLVL;
    [SerializeField] private UISprite prgXP;

    [SerializeField] private UILabel lblMissionTitle;
    [SerializeField] private UILabel lblMissionDesc;
    [SerializeField] private UILabel lblDifficulty;
    [SerializeField] private UILabel lblRewardCash;
    [SerializeField] private UILabel lblRewardGold;
    [SerializeField] private UILabel lblRewardXP;

    [SerializeField] private UIPreBattlePanel preBattlePanel;

    /// <summary>
    /// GetDifficultyColor picks from these three colors, which tint quest buttons and the
    /// difficulty label.
    /// </summary>
    public readonly Color32 DIFF_COLOR_EASY = new Color32(115, 191, 67, 255);
    public readonly Color32 DIFF_COLOR_MEDIUM = new Color32(255, 144, 0, 255);
    public readonly Color32 DIFF_COLOR_HARD = new Color32(246, 49, 49, 255);

    /// <summary>
    /// SaveStats replaces this object each time it runs. Callers should read it fresh and not cache
    /// it.
    /// </summary>
    public UserInfo CurrentPlayer { get; private set; }
    /// <summary>
    /// This stays null until Init runs after its 0.2 second wait, and AssignQuests and SelectQuest
    /// read it.
    /// </summary>
    public List<UIMapElement> MapElements { get; private set; }

    public QuestInfo CurrentlySelectedQuest { get; private set; }
    /// <summary>
    /// Counts the two-second rounds in Wait. As a field it keeps its value between calls.
    /// </summary>
    private int retry = 0;
    /// <summary>
    /// RefreshQuests loads this list. AssignQuests changes quest states on these objects before
    /// saving them back.
    /// </summary>
    private List<QuestInfo> quests;

    /// <summary>
    /// A list copy of the reward queue given to the level-up popup, so ClaimLevelUpReward can grant
    /// the same rewards later.
    /// </summary>
    private List<Reward> currentRewards;

    [SerializeField] private UINotification notifAchievements;
    [SerializeField] private UINotification notifStore;

    /// <summary>
    /// The last selected button. ShowHideMissionsPanel turns its particles back on when the panel
    /// reopens.
    /// </summary>
    private UIMapElement currentMapElement;

    [SerializeField] private bool DEBUG_TUT_PARTSTORE;
    /// <summary>
    /// When set in the inspector, Start resets the tutorial before anything else.
    /// </summary>
    [SerializeField] private bool DEBUG_SERIALIZE;
    /// <summary>
    /// Init and SaveStats set this, and NeedsSaving measures elapsed time from it.
    /// </summary>
    private DateTime lastSave;
    /// <summary>
    /// Loop flag for CoroutineStats. Setting it false ends the autosave loop after its current
    /// wait.
    /// </summary>
    private volatile bool checkSave;

	/// <summary>
	/// If a purchase is in progress when the app pauses, the pause save is skipped.
	/// </summary>
	public UIIAPManager UIIapManager;

    /// <summary>
    /// Set by FinishedLoading five seconds after Start. Until then OnApplicationPause does not
    /// save.
    /// </summary>
    private bool finishedLoading;

    void Start()
    {
        // WaitForSeconds runs on scaled time, so a leftover timeScale of 0 would stop every
        // coroutine below from resuming.
        Time.timeScale = 1;
        if (DEBUG_SERIALIZE)
        {
            Debug.LogWarning("DEBUG SERIALIZE: deleting all setings");
            UITutorialManager.Instance.ResetTutorial();
        }

        //init status
        missionsTween.GetComponent<UIPanel>().alpha = 0;
        // Restarting the tween replays the panel fade-in from the start on every scene load.
        missionsTween.ResetToBeginning();
        missionsTween.PlayForward();
        // ReEnableButtons turns these back on two seconds later, so taps during the opening fade
        // are ignored.
        UITutorialManager.Instance.DisableAllButtons();

        // The three coroutines run side by side. Init resumes at 0.2 s, while the fade and the
        // button unlock both begin at 2 s.
        StartCoroutine(FadeOut());
        StartCoroutine(Init());
        StartCoroutine(ReEnableButtons());
        // Invoke looks up methods by string, so renaming ShowStartupAd or FinishedLoading stops
        // these calls with no compile error.
        Invoke("ShowStartupAd", 3f);

        Invoke("FinishedLoading", 5f);
    }

    /// <summary>
    /// Runs five seconds after Start and opens pause-time saving.
    /// </summary>
    private void FinishedLoading()
    {
        Debug.Log("MenuManager: Finished loading");
        finishedLoading = true;
    }

    /// <summary>
    /// Waits FADEOUT_DELAY, then starts a fade of the same length, so the fade ends about four
    /// seconds after Start.
    /// </summary>
    private IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(FADEOUT_DELAY);
        Fader.Instance.FadeOut(FADEOUT_DELAY);
    }

    private IEnumerator ReEnableButtons()
    {
        yield return new WaitForSeconds(2);
        UITutorialManager.Instance.EnableAllButtons();
    }

    /// <summary>
    /// If the tutorial is unfinished on quit, it is reset and the stats are not saved.
    /// </summary>
    void OnApplicationQuit()
    {
        if (!UITutorialManager.Instance.CheckFinished())
        {
            Debug.LogWarning("Tutorial reset on app quit");
            AnalyticsManager.NewDesignEvent("TutorialResetOnAppQuit");
            UITutorialManager.Instance.ResetTutorial();
        }
        else
        {   
            Debug.Log("Saving stats on app quit");
            SaveStats();
        }
    }

    /// <summary>
    /// Three guards are checked in order: a purchase in progress, loading not yet finished, then an
    /// active loading panel. Stats are saved only when all three pass.
    /// </summary>
    void OnApplicationPause()
    {
        if (UIIapManager != null && UIIapManager.IsPurchasing)
        {
            Debug.Log("OnApplicationPause: user is making a purchase, will save profile after purchase");
            return;
        }

        if (!finishedLoading)
        {
            Debug.Log("OnApplicationPause: not finished loading, will not save profile");
            return;
        }

        if (!Singleton<UILoadingPanel>.Instance.IsActive)
        {
            Debug.Log("Saving stats on app pause");
            SaveStats();
        }
        else
        {
            Debug.Log("OnApplicationPause: loading panel is active, will not save profile.");
        }
    }

    /// <summary>
    /// Order matters here. MapElements and CurrentPlayer must exist before the analytics call,
    /// RefreshStats and AssignQuests use them, and RefreshQuests must fill the quest list before
    /// AssignQuests reads it.
    /// </summary>
    public IEnumerator Init()
    {
        yield return new WaitForSeconds(0.2f); //wait for tween to show panel
        MapElements = new List<UIMapElement>();
        // Passing true also collects inactive map elements, so hidden buttons are initialized and
        // can be assigned quests later.
        foreach (var el in Missions.GetComponentsInChildren<UIMapElement>(true))
        {
            el.Init();
            this.MapElements.Add(el);
        }
        CurrentPlayer = new UserInfo();
        lastSave = DateTime.Now;

        // Reads CurrentPlayer, so it has to follow the UserInfo creation above.
        SendUserInfoAnalytics();

        if (!SaveManager.GetBool("HardwareAnalytics", false))
        {
            //only send on first start to not spam analytics
            SendHardwareAnalytics();
        }
        RefreshQuests();
        RefreshStats();

        AssignQuests();
        // Both coroutines wait two seconds, so the level-up popup and the tutorial start after the
        // buttons come back.
        StartCoroutine(CheckLevelUp());
        StartCoroutine(CheckTutorial());
        if (UITutorialManager.Instance.CheckFinished())
        {
            // Game services start only once the tutorial is finished, four seconds after this
            // point.
            Invoke("InitSocial", 4f);
        }
    }

    /// <summary>
    /// Ads are considered only after the tutorial is finished. Each check passes its own saved key
    /// to ShouldShowAd.
    /// </summary>
    void ShowStartupAd()
    {
        if (UITutorialManager.Instance.CheckFinished())
        {
            if (AdsManager.Instance.ShouldShowAd("last_ad_start_admob", 15, false))
            {
                AdsManager.Instance.ShowAdmobIntersitial();
            }
            if (AdsManager.Instance.ShouldShowAd("last_ad_start_unity", 24, true))
            {
                // The video ad is not shown here; this only sets AdsManager's CanShowVideo flag.
                AdsManager.Instance.CanShowVideo = true;
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Connects when the player has connected before, or otherwise only when MissionsCompleted is
    /// exactly 4. A new player with 3 or 5 missions is not connected here.
    /// </summary>
    private void InitSocial()
    {
        bool GameServicesWasConnected = SaveManager.GetBool("gs_was_connected", false);
        if (GameServicesWasConnected)
        {
            FindObjectOfType<UISocialManager>().InitGameServices();
        }
        else
        {
            if (MenuManager.Instance.CurrentPlayer.MissionsCompleted == 4)
            {
                FindObjectOfType<UISocialManager>().InitGameServices();
            }
        }
    }

    /// <summary>
    /// Sends one design event per hardware property, then sets the HardwareAnalytics flag that Init
    /// checks before calling this.
    /// </summary>
    void SendHardwareAnalytics()
    {
        AnalyticsManager.NewDesignEvent("SystemMemorySize", SystemInfo.systemMemorySize.ToString() + " MB");
        AnalyticsManager.NewDesignEvent("Resolution", Screen.currentResolution.width.ToString() + "x" + Screen.currentResolution.height);
        AnalyticsManager.NewDesignEvent("DeviceModel", SystemInfo.deviceModel);
        AnalyticsManager.NewDesignEvent("OperatingSystem", SystemInfo.operatingSystem);
        AnalyticsManager.NewDesignEvent("DeviceType", SystemInfo.deviceType.ToString());
        AnalyticsManager.NewDesignEvent("GraphicsDeviceName", SystemInfo.graphicsDeviceName);
        AnalyticsManager.NewDesignEvent("GraphicsDeviceType", SystemInfo.graphicsDeviceType.ToString());
        AnalyticsManager.NewDesignEvent("GraphicsDeviceVendor", SystemInfo.graphicsDeviceVendor);
        AnalyticsManager.NewDesignEvent("GraphicsDeviceVersion", SystemInfo.graphicsDeviceVersion);
        AnalyticsManager.NewDesignEvent("GraphicsMemorySize", SystemInfo.graphicsMemorySize);
        AnalyticsManager.NewDesignEvent("GraphicsMultiThreaded", SystemInfo.graphicsMultiThreaded.ToString());
        AnalyticsManager.NewDesignEvent("MaxTextureSize", SystemInfo.maxTextureSize);
        AnalyticsManager.NewDesignEvent("ProcessorType", SystemInfo.processorType);
        AnalyticsManager.NewDesignEvent("ProcessorCount", SystemInfo.processorCount);

        SaveManager.SetBool("HardwareAnalytics", true);
    }

    /// <summary>
    /// Sends the lifetime totals only when IsPlayerStatsModified is true for the current player.
    /// </summary>
    private void SendUserInfoAnalytics()
    {
        if (CurrentPlayer.IsPlayerStatsModified)
        {
            AnalyticsManager.NewDesignEvent("TotalMissionsCompleted", CurrentPlayer.MissionsCompleted);
            AnalyticsManager.NewDesignEvent("TotalHeadshots", CurrentPlayer.TotalHeadshots);
            AnalyticsManager.NewDesignEvent("TotalKills", CurrentPlayer.TotalKills);
            AnalyticsManager.NewDesignEvent("TotalCashEarned", CurrentPlayer.TotalCashEarned);
        }
    }

    /// <summary>
    /// Waits two seconds, and runs FinishTutorial before the checks below. An unfinished tutorial
    /// begins when CheckPartStore is false and continues when it is true. A finished tutorial does
    /// nothing.
    /// </summary>
    private IEnumerator CheckTutorial()
    {
        yield return new WaitForSeconds(2);
        if (QuestManager.AreTutorialQuestsFinished()) UITutorialManager.Instance.FinishTutorial();
        if (!UITutorialManager.Instance.CheckFinished() && !UITutorialManager.Instance.CheckPartStore())
        {
            UITutorialManager.Instance.BeginTutorial();
        }
        else if (!UITutorialManager.Instance.CheckFinished() && UITutorialManager.Instance.CheckPartStore())
        {
            UITutorialManager.Instance.ContinueTutorial();
        }
    }

    /// <summary>
    /// Builds the rewards in order: cash, then gold, then items, then one per locked weapon that
    /// the level now allows. At LVL 5, a locked weapon that needs level 5 is added, and one that
    /// needs level 6 is not.
    /// </summary>
    private IEnumerator CheckLevelUp()
    {
        yield return new WaitForSeconds(2);
        if (CurrentPlayer.Is_LVL_UP)
        {
            Queue<Reward> rewards = new Queue<Reward>();
            rewards.Enqueue(new Reward(CurrentPlayer.GetCashReward(), 0));
            rewards.Enqueue(new Reward(0, CurrentPlayer.GetGoldReward()));
            rewards.Enqueue(new Reward(CurrentPlayer.GetItemRewards()));

            var unlocked = CurrentPlayer.Inventory.FindAll(el => el is WeaponInfo && (el as WeaponInfo).IsLocked && CurrentPlayer.LVL >= (el as WeaponInfo).UnlockLVLRequired);
            if (unlocked != null && unlocked.Count > 0)
            {
                foreach (var it in unlocked)
                {
                    rewards.Enqueue(new Reward(it.ID));
                }
            }
            // A copy is kept because the queue itself goes to the popup.
            this.currentRewards = new List<Reward>();
            this.currentRewards.AddRange(rewards);

            Singleton<PopupManager>.Instance.ShowPopupLevelReached(PopupType.LVL_REACHED, CurrentPlayer.LVL, rewards);
        }
    }

    /// <summary>
    /// Each reward adds at most one kind, checked in the order cash, gold, XP. With no stored
    /// rewards it logs and returns, and the level-up flag stays set.
    /// </summary>
    public void ClaimLevelUpReward()
    {
        if (currentRewards != null && currentRewards.Count > 0)
        {
            foreach (var reward in currentRewards)
            {
                if (reward.GetCash() > 0)
                {
                    CurrentPlayer.AddCoinToInstance(CoinType.CASH, reward.GetCash());
                }
                else if (reward.GetGold() > 0)
                {
                    CurrentPlayer.AddCoinToInstance(CoinType.GOLD, reward.GetGold());
                }
                else if (reward.GetXP() > 0)
                {
                    CurrentPlayer.AddStatToInstance(UserStat.XP, reward.GetXP());
                }
                else if (!string.IsNullOrEmpty(reward.GetItemID()))
                {
                }
            }
        }
        else
        {
            Debug.LogError("currentRewards is null or empty ");
            return;
        }
        // Clearing the flag and refreshing the labels happen only after all the rewards have been
        // added.
        CurrentPlayer.SetIsLevelUp(false);
        MenuManager.Instance.RefreshStats();
    }

    /// <summary>
    /// If GetAllQuests throws, the field keeps its earlier value, so the reset below runs only when
    /// that value is null, as on the first call.
    /// </summary>
    public void RefreshQuests()
    {
        try
        {
            quests = QuestManager.GetAllQuests();
        }
        catch (Exception ex)
        {
            Debug.LogError("RefreshQuests: " + ex.Message + Environment.NewLine + ex.StackTrace);
        }
        // Saved quests that cannot be read are replaced by a new set, as on a first start.
        if (quests == null)
        {
            QuestManager.ResetQuestProgress();
            quests = QuestManager.GetAllQuests();
        }
    }

    /// <summary>
    /// Counts TUTORIAL quests. If there are two or fewer, it activates INACTIVE quests until six
    /// are IN_PROGRESS or none are left inactive. It then puts the in-progress quests on the main
    /// map buttons and selects the first one without opening the pre-battle panel.
    /// </summary>
    public void AssignTutorialQuest()
    {
        var inprogressTutorialQuests = new Queue<QuestInfo>(quests.FindAll(ee => ee.GetQuestType() == QuestType.TUTORIAL));
        if (inprogressTutorialQuests == null || inprogressTutorialQuests.Count <= 2)
        {
            Debug.Log("AssignQuests: not enough IN_POGRESS quests found, assgining additional..");
            // The check is <= 5, so it stops at six. With 3 in progress and plenty inactive, 3
            // quests are activated.
            while (quests.FindAll(ee => ee.GetState() == QuestState.IN_PROGRESS).Count <= 5 && quests.Exists(ei => ei.GetState() == QuestState.INACTIVE))
            {
                quests.Find(ei => ei.GetState() == QuestState.INACTIVE).SetState(QuestState.IN_PROGRESS);
            }
            QuestManager.SaveQuests(quests);
            // Reloading after the save makes the quest list match what was stored.
            RefreshQuests();
        }
        inprogressTutorialQuests.Clear();
        // This refill counts every IN_PROGRESS quest, tutorial or not.
        inprogressTutorialQuests = new Queue<QuestInfo>(quests.FindAll(ee => ee.GetState() == QuestState.IN_PROGRESS));
        Debug.Log("AssignQuests: IN_PROGRESS quests count after assgingi for teh second time: " + inprogressTutorialQuests.Count);
        if (inprogressTutorialQuests.Count == 0)
        {
            Debug.LogError("AssignQuests: IN_PROGRESS quests queue is empty!");
            return;
        }

        var mapElementsMain = MapElements.FindAll(ex => ex.ButtonType == MapElementType.QUEST_MAIN);
        // Quests go to the main quest buttons in list order. Buttons beyond the number of quests
        // are deactivated.
        foreach (var el in mapElementsMain)
        {
            if (inprogressTutorialQuests.Count > 0)
            {
                el.Aktivierung();
                var tutorialQuest = inprogressTutorialQuests.Dequeue();
                el.SetMissionButton(tutorialQuest.GetQuestID(), tutorialQuest.Title, GetDifficultyColor(tutorialQuest));
            }
            else
            {
                el.Deaktivierung();
            }
        }
        var firstSelector = mapElementsMain.Find(elx => elx.IsActive() == true);

        // Stops before selecting if any active button is missing a mission ID.
        var activeQuestsWithoutID = mapElementsMain.FindAll(elx => elx.IsActive() && string.IsNullOrEmpty(elx.MissionID));
        if (activeQuestsWithoutID.Count > 0)
        {
            Debug.LogError("AssignQuests: bad UIMapElement elements detected! Count: " + activeQuestsWithoutID.Count);
            return;
        }
        SelectQuest(firstSelector, firstSelector.MissionID, false);
    }

    /// <summary>
    /// Same flow as AssignTutorialQuest, but it counts IN_PROGRESS quests of any type. With 1 in
    /// progress, five INACTIVE quests are activated to reach six. With 3 in progress, nothing
    /// changes.
    /// </summary>
    public void AssignQuests()
    {
        var inprogressQuests = new Queue<QuestInfo>(quests.FindAll(ee => ee.GetState() == QuestState.IN_PROGRESS));
        Debug.Log("AssignQuests: IN_PROGRESS quests count: " + inprogressQuests.Count);
        if (inprogressQuests == null || inprogressQuests.Count <= 2)
        {
            Debug.Log("AssignQuests: not enough IN_POGRESS quests found, assgining additional..");
            // Each pass activates the first INACTIVE quest in list order, until six are
            // IN_PROGRESS.
            while (quests.FindAll(ee => ee.GetState() == QuestState.IN_PROGRESS).Count <= 5)
            {
                quests.Find(ei => ei.GetState() == QuestState.INACTIVE).SetState(QuestState.IN_PROGRESS);
            }
            QuestManager.SaveQuests(quests);
            RefreshQuests();
        }
        inprogressQuests.Clear();
        inprogressQuests = new Queue<QuestInfo>(quests.FindAll(ee => ee.GetState() == QuestState.IN_PROGRESS));
        Debug.Log("AssignQuests: IN_PROGRESS quests count after assgingi for teh second time: " + inprogressQuests.Count);
        if (inprogressQuests.Count == 0)
        {
            Debug.LogError("AssignQuests: IN_PROGRESS quests queue is empty!");
            return;
        }

        var mapElementsMain = MapElements.FindAll(ex => ex.ButtonType == MapElementType.QUEST_MAIN);
        foreach (var el in mapElementsMain)
        {
            if (inprogressQuests.Count > 0)
            {
                el.Aktivierung();
                var nextQuest = inprogressQuests.Dequeue();
                Debug.Log("AssignQuests: setting map elemntes: id is " + nextQuest.GetQuestID());
                el.SetMissionButton(nextQuest.GetQuestID(), nextQuest.Title, GetDifficultyColor(nextQuest));
            }
            else
            {
                el.Deaktivierung();
            }
        }
        var firstSelector = mapElementsMain.Find(elx => elx.IsActive() == true);

        var activeQuestsWithoutID = mapElementsMain.FindAll(elx => elx.IsActive() && string.IsNullOrEmpty(elx.MissionID));
        if (activeQuestsWithoutID.Count > 0)
        {
            Debug.LogError("AssignQuests: bad UIMapElement elements detected! Count: " + activeQuestsWithoutID.Count);
            return;
        }
        // showPre is false so that startup highlights a quest without opening the pre-battle
        // panel.
        SelectQuest(firstSelector, firstSelector.MissionID, false);
    }

    public void ResetTypewriter()
    {
    }

    /// <summary>
    /// Any difficulty other than MEDIUM or HARD falls back to the easy color.
    /// </summary>
    public Color32 GetDifficultyColor(QuestInfo quest)
    {
        Color32 diffColor = DIFF_COLOR_EASY;
        if (quest.GetDifficulty() == Difficulty.EASY)
        {
            diffColor = DIFF_COLOR_EASY;
        }
        else if (quest.GetDifficulty() == Difficulty.MEDIUM)
        {
            diffColor = DIFF_COLOR_MEDIUM;
        }
        else if (quest.GetDifficulty() == Difficulty.HARD)
        {
            diffColor = DIFF_COLOR_HARD;
        }
        return diffColor;
    }

    public void UpdateMissionWindow(QuestInfo quest)
    {
        // Turning each label off and on around the text change makes Unity run OnEnable again on
        // that label's components.
        lblMissionTitle.gameObject.SetActive(false);
        lblMissionTitle.text = quest.Title;
        lblMissionTitle.gameObject.SetActive(true);

        lblMissionDesc.gameObject.SetActive(false);
        lblMissionDesc.text = quest.Description;
        lblMissionDesc.gameObject.SetActive(true);

        lblDifficulty.gameObject.SetActive(false);
        lblDifficulty.text = quest.GetDifficulty().ToString();
        lblDifficulty.gameObject.SetActive(true);
        lblDifficulty.color = GetDifficultyColor(quest);

        // Each reward row is hidden through its parent when the amount is zero or less. A reward
        // of 0 cash and 50 gold hides the cash row and shows "50" for gold.
        if (quest.GetReward().GetCash() > 0)
        {
            lblRewardCash.transform.parent.gameObject.SetActive(true);
            lblRewardCash.text = quest.GetReward().GetCash().ToString();
        }
        else
        {
            lblRewardCash.transform.parent.gameObject.SetActive(false);
        }
        if (quest.GetReward().GetGold() > 0)
        {
            lblRewardGold.transform.parent.gameObject.SetActive(true);
            lblRewardGold.text = quest.GetReward().GetGold().ToString();
        }
        else
        {
            lblRewardGold.transform.parent.gameObject.SetActive(false);
        }
        if (quest.GetReward().GetXP() > 0)
        {
            lblRewardXP.transform.parent.gameObject.SetActive(true);
            lblRewardXP.text = quest.GetReward().GetXP().ToString() + " XP";
        }
        else
        {
            lblRewardXP.transform.parent.gameObject.SetActive(false);
        }
    }

    public void ShowBattleScreen(QuestInfo q)
    {
        preBattlePanel.gameObject.SetActive(true);
        preBattlePanel.SetMissionWindow(q);
    }

    /// <summary>
    /// Does the same highlighting as SelectQuest but has no null checks and always opens the
    /// pre-battle panel.
    /// </summary>
    public void SelectTutorialQuest(UIMapElement element, string id)
    {
        QuestInfo quest = quests.Find(el => el.GetQuestID() == id);
        CurrentlySelectedQuest = quest;
        currentMapElement = element;
        element.SetColor(element.GREY);
        element.PlayTween();
        element.SetParticleEffect(true);
        element.SetParticleColor(QuestManager.GetQuestColorByDiff(quest));
        element.ResetOthers();
        // The chosen button turns grey and every button with another mission ID turns white.
        var otherElements = MapElements.FindAll(el => el.MissionID != id);
        foreach (var e in otherElements)
        {
            e.SetColor(e.WHITE);
        }
		ShowBattleScreen(CurrentlySelectedQuest);
    }

    /// <summary>
    /// Does nothing while quests is null, and logs when the ID is not found. showPre decides
    /// whether the pre-battle panel opens.
    /// </summary>
    public void SelectQuest(UIMapElement element, string id, bool showPre)
    {
        if (quests != null)
        {
            QuestInfo quest = quests.Find(el => el.GetQuestID() == id);
            if (quest != null)
            {
                CurrentlySelectedQuest = quest;
                currentMapElement = element;
                element.SetColor(element.GREY);
                element.PlayTween();
                element.SetParticleEffect(true);
                element.SetParticleColor(QuestManager.GetQuestColorByDiff(quest));
                element.ResetOthers();
                var otherElements = MapElements.FindAll(el => el.MissionID != id);
                foreach (var e in otherElements)
                {
                    e.SetColor(e.WHITE);
                }
                if (showPre)
                {
                    ShowBattleScreen(CurrentlySelectedQuest);
                }
            }
            else
            {
                Debug.LogError("SelectQuest: quest id not found! Requested mission ID: " + id + ", quests list count: " + quests.Count);
            }
        }
    }

    /// <summary>
    /// Refreshes the currency, level and XP bar from CurrentPlayer, then updates the badge counts.
    /// </summary>
    public void RefreshStats()
    {
        lblCash.text = Helpers.GetStringWithCommas(CurrentPlayer.Cash);
        lblGeld.text = Helpers.GetStringWithCommas(CurrentPlayer.Geld);
        lblLVL.text = " LVL " + Helpers.GetStringWithCommas(CurrentPlayer.LVL);
        prgXP.fillAmount = CurrentPlayer.ToFloatProportion(CurrentPlayer.XP, CurrentPlayer.NextLVLUp);
        RefreshNotifications();
    }

    /// <summary>
    /// Clearing checkSave ends the CoroutineStats loop the next time it checks the flag, after its
    /// current ten-second wait.
    /// </summary>
    public void DisableCheckSave()
    {
        checkSave = false;
        StopCoroutine(CoroutineStats());
    }

    /// <summary>
    /// Sets checkSave before starting the loop, because CoroutineStats exits at once while the flag
    /// is false.
    /// </summary>
    private void InitCheckSave()
    {
        checkSave = true;
        StartCoroutine(CoroutineStats());
    }

    /// <summary>
    /// Returns true only when more than ten seconds have passed since lastSave. At 12 seconds it is
    /// true, and at exactly 10 it is false.
    /// </summary>
    private bool NeedsSaving()
    {
        if ((System.DateTime.Now - lastSave).TotalSeconds > 10)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks every ten seconds. Because SaveStats resets lastSave, saves come about every ten to
    /// twenty seconds while the loop runs.
    /// </summary>
    private IEnumerator CoroutineStats()
    {
        while (checkSave)
        {
            yield return new WaitForSeconds(10f);
            if (NeedsSaving())
            {
                SaveStats();
            }
        }
    }

    /// <summary>
    /// Writes the current player to disk, then builds a new UserInfo, and logs how long the whole
    /// write and rebuild took.
    /// </summary>
    public void SaveStats()
    {
        System.DateTime dtUp = System.DateTime.Now;
        if (CurrentPlayer != null)
        {
            MenuManager.Instance.CurrentPlayer.SaveInstanceToDisk(false);
        }
        this.CurrentPlayer = new UserInfo();
        Helpers.DebugLogTime(dtUp, "Refresh stats create new user");
        this.lastSave = System.DateTime.Now;
    }

    /// <summary>
    /// The store badge counts recently unlocked inventory items, and the achievement badge counts
    /// uncollected achievements.
    /// </summary>
    public void RefreshNotifications()
    {
        int count = CurrentPlayer.Inventory.FindAll(el => el.IsRecentlyUnlocked).Count;
        SetNoti(ref notifStore, count);

        count = CurrentPlayer.AchievementMan.GetUncollectedCount();
        SetNoti(ref notifAchievements, count);
    }

    /// <summary>
    /// A count of zero or less hides the badge, and any positive count is shown.
    /// </summary>
    private void SetNoti(ref UINotification notif, int cnt)
    {
        if (cnt > 0)
        {
            notif.SetNotification(cnt);
        }
        else
        {
            notif.DisableNotification();
        }
    }

    /// <summary>
    /// Logs every two seconds until retry reaches 5. Since retry is never reset, a later call runs
    /// a single round.
    /// </summary>
    private IEnumerator Wait(string label)
    {
        bool repeat = true;
        while (repeat)
        {
            Debug.Log("Cur time:  param " + label.ToString() + Time.time + "  " + retry + " retry");
            yield return new WaitForSeconds(2);
            retry++;
            if (retry < 5)
            {
                repeat = true;
            }
            else
            {
                repeat = false;
            }
            Debug.Log("End time: " + Time.time);
        }
    }

    /// <summary>
    /// Does nothing if no popup is assigned in the inspector.
    /// </summary>
    public void ShowOfferPopup()
    {
        if (OfferPopup != null)
        {
            OfferPopup.ShowOfferPopup(IAPManager.OFFER_19);
        }
    }

    /// <summary>
    /// Only the store passes save as true, so closing it writes the player's stats.
    /// </summary>
    public void ShowHideStore()
    {
        ShowHidePanel(StoreWindow, true);
    }

    public void ShowHideAchievemntPanel()
    {
        ShowHidePanel(AchievementWindow, false);
    }

    public void ShowHideDailyPanel()
    {
        ShowHidePanel(DailyChallengeWindow, false);
    }

    public void ShowHideProfile()
    {
        ShowHidePanel(ProfileWindow, false);
    }

    /// <summary>
    /// Reopening the panel turns the selected button's particles back on.
    /// </summary>
    public void ShowHideMissionsPanel()
    {
        if (Missions.activeSelf)
        {
            Missions.SetActive(false);
        }
        else
        {
            Missions.SetActive(true);
            if (currentMapElement != null)
            {
                currentMapElement.SetParticleEffect(true);
            }
        }
    }

    public void ShowPrebattlePanel()
    {
        preBattlePanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Opening the panel hides every footer transform, container included. Closing it shows them
    /// again and saves if asked, and the badges are refreshed either way.
    /// </summary>
    private void ShowHidePanel(GameObject panel, bool save)
    {
        if (!panel.activeSelf)
        {
            foreach (var btn in footerButtons.GetComponentsInChildren<Transform>(true))
            {
                btn.gameObject.SetActive(false);
            }
            panel.SetActive(true);
        }
        else
        {
            foreach (var btn in footerButtons.GetComponentsInChildren<Transform>(true))
            {
                btn.gameObject.SetActive(true);
            }
            panel.SetActive(false);
            if (save) MenuManager.Instance.SaveStats();
        }
        RefreshNotifications();
    }
}
