using System.Collections.Generic;
using Tutorial;
using UnityEngine;

/// <summary>
/// Runs the steps of Tutorial.TutorialManager in the menu and in the tutorial missions. The current
/// step is saved, so a mission goes on where the menu stopped and the menu where the mission
/// stopped. A step completes when its own action is reported (ReceiveAction); the steps no script
/// reports complete here: messages and the swipe hint after a reading time, the store scroll steps
/// by centring the store on the named item, the kill-all step when the mission's task is done (at
/// any step of the mission), the store's open and close buttons through their clicks, and the buy
/// and confirm steps at once when the player already owns the item.
/// </summary>
public class UITutorialManager : Singleton<UITutorialManager>
{
    private const string KEY_FINISHED = "tutorial_finished";
    private const string KEY_STEP = "tutorial_step";
    private const float READING_TIME = 4f;
    private const int HIGHLIGHT_DEPTH = 100;

    /// <summary>
    /// No script reports these clicks, so the tutorial listens to their buttons itself.
    /// </summary>
    private static readonly TutorialID[] UNREPORTED_CLICKS = { TutorialID.IN_MENU_CLICK_STORE_BTN, TutorialID.IN_MENU_CLICK_BACK };

    [SerializeField] private GameObject panel;
    [SerializeField] private UILabel lblMessage;

    private List<TutorialItem> steps;
    private int current;
    private bool finished;
    private bool running;
    private bool scrolled;
    private float stepStart;
    private UIButton listenedButton;
    private EventDelegate clickListener;
    private readonly List<UIButton> disabledButtons = new List<UIButton>();

    public bool WasPanelActive { get; private set; }

    void Awake()
    {
        steps = new TutorialManager().Tutorial;
        finished = SaveManager.GetBool(KEY_FINISHED, false);
        current = SaveManager.GetInt(KEY_STEP, 0);
        panel.SetActive(false);
    }

    public bool CheckFinished()
    {
        return finished;
    }

    /// <summary>
    /// True while the walkthrough is in its store part, from opening the store to closing it.
    /// </summary>
    public bool CheckPartStore()
    {
        return !finished
            && current >= steps.FindIndex(s => s.ID == TutorialID.IN_MENU_CLICK_STORE_BTN)
            && current <= steps.FindIndex(s => s.ID == TutorialID.IN_MENU_CLICK_BACK);
    }

    /// <summary>
    /// A walkthrough already under way goes on where it is. One past its store part has only the
    /// second mission left and goes on with that mission's menu steps; any other starts over.
    /// </summary>
    public void BeginTutorial()
    {
        if (!running)
        {
            bool storeDone = current > steps.FindIndex(s => s.ID == TutorialID.IN_MENU_CLICK_BACK);
            StartAt(storeDone ? steps.FindLastIndex(s => s.ID == TutorialID.IN_MENU_BEGIN_MISSION) : 0);
        }
    }

    /// <summary>
    /// In a mission the walkthrough goes on from its first mission step at or after the saved one.
    /// </summary>
    public void ContinueTutorial()
    {
        int step = current;
        while (IsMission() && step < steps.Count && !IsMissionStep(steps[step]))
        {
            step++;
        }
        StartAt(step);
    }

    public void FinishTutorial()
    {
        EndStep();
        running = false;
        finished = true;
        SaveManager.SetBool(KEY_FINISHED, true);
        panel.SetActive(false);
    }

    /// <summary>
    /// Starts over from the beginning: the step and the quests' progress both go.
    /// </summary>
    public void ResetTutorial()
    {
        QuestManager.ResetQuestProgress();
        EndStep();
        running = false;
        finished = false;
        current = 0;
        SaveManager.SetBool(KEY_FINISHED, false);
        SaveManager.SetInt(KEY_STEP, current);
        panel.SetActive(false);
    }

    /// <summary>
    /// Completes the current step only when it waits for this action.
    /// </summary>
    public void ReceiveAction(TutorialID id)
    {
        if (running && current < steps.Count && steps[current].ID == id)
        {
            CompleteStep();
        }
    }

    public void DisableAllButtons()
    {
        foreach (UIButton button in FindObjectsOfType<UIButton>())
        {
            if (button.isEnabled)
            {
                button.isEnabled = false;
                disabledButtons.Add(button);
            }
        }
    }

    public void EnableAllButtons()
    {
        foreach (UIButton button in disabledButtons)
        {
            if (button != null)
            {
                button.isEnabled = true;
            }
        }
        disabledButtons.Clear();
    }

    public void HidePanel()
    {
        WasPanelActive = panel.activeSelf;
        panel.SetActive(false);
    }

    public void ShowPanel()
    {
        panel.SetActive(true);
    }

    void Update()
    {
        if (!running || current >= steps.Count)
        {
            return;
        }
        int killAll = steps.FindIndex(s => s.ID == TutorialID.IN_GAME_KILL_ALL_OUTRO);
        if (current < killAll && IsMission() && IsMissionTaskDone())
        {
            // A mission won before its last step ends the mission part all the same.
            EndStep();
            current = killAll;
        }
        TutorialItem step = steps[current];
        if (step.Widget == null && !string.IsNullOrEmpty(step.GUIItemName))
        {
            Highlight(step);
        }

        bool read = Time.time - stepStart >= READING_TIME;
        switch (step.ActionToComplete)
        {
            case RequiredAction.OTHER:
                if (step.ID == TutorialID.IN_GAME_KILL_ALL_OUTRO ? IsMissionTaskDone() : read)
                {
                    CompleteStep();
                }
                break;
            case RequiredAction.SWIPE:
                if (read)
                {
                    CompleteStep();
                }
                break;
            case RequiredAction.TIMED:
                if (read && string.IsNullOrEmpty(step.GUIItemName))
                {
                    CompleteStep();
                }
                else if (read && !scrolled && step.Widget != null)
                {
                    // The store reports the step once the named item is centred.
                    scrolled = true;
                    MenuManager.Instance.MainStore.CenterOnObject(step.Widget.Parent.transform);
                }
                break;
            case RequiredAction.CLICK_ITEM:
                // What the player owns already needs no purchase (an unlocked weapon has no buy button).
                if ((step.ID == TutorialID.IN_MENU_UNLOCK_BUY || step.ID == TutorialID.IN_MENU_CONFIRM_BUY) && IsStoreItemOwned())
                {
                    CompleteStep();
                }
                break;
            case RequiredAction.NOTHING:
                if (read)
                {
                    panel.SetActive(false);
                }
                break;
        }
    }

    private void StartAt(int step)
    {
        if (finished)
        {
            return;
        }
        EndStep();
        running = true;
        current = step;
        SaveManager.SetInt(KEY_STEP, current);
        ShowStep();
    }

    private void ShowStep()
    {
        if (current >= steps.Count)
        {
            running = false;
            panel.SetActive(false);
            return;
        }
        TutorialItem step = steps[current];
        stepStart = Time.time;
        scrolled = false;
        lblMessage.text = step.Message;
        panel.transform.localPosition = new Vector3(0f, step.MessageLocation == TutorialMessageLocation.TOP ? 250f : step.MessageLocation == TutorialMessageLocation.MIDDLE ? 0f : -250f, 0f);
        panel.SetActive(true);
        Debug.Log("Tutorial step " + current + " " + step.ID + ": " + step.Message);
    }

    /// <summary>
    /// The rest of the walkthrough may belong to the other scene; it stops here and goes on there.
    /// </summary>
    private void CompleteStep()
    {
        EndStep();
        steps[current].IsCompleted = true;
        current++;
        SaveManager.SetInt(KEY_STEP, current);
        if (current < steps.Count && IsMissionStep(steps[current]) != IsMission())
        {
            running = false;
            panel.SetActive(false);
            return;
        }
        ShowStep();
    }

    /// <summary>
    /// Raises the step's object above the tutorial's background, once it is on screen.
    /// </summary>
    private void Highlight(TutorialItem step)
    {
        GameObject target = GameObject.Find(step.GUIItemName);
        if (target == null)
        {
            return;
        }
        step.Widget = new WidgetDepth(target, HIGHLIGHT_DEPTH);
        step.Widget.SetNewParentForRoot(target.transform.parent);

        UIButton button = target.GetComponent<UIButton>();
        if (button != null && step.ActionToComplete == RequiredAction.CLICK_ITEM && System.Array.IndexOf(UNREPORTED_CLICKS, step.ID) >= 0)
        {
            TutorialID id = step.ID;
            listenedButton = button;
            clickListener = EventDelegate.Add(button.onClick, () => ReceiveAction(id));
        }
    }

    private void EndStep()
    {
        if (current < steps.Count && steps[current].Widget != null)
        {
            WidgetDepth widget = steps[current].Widget;
            if (widget.Parent != null && widget.Parent.activeInHierarchy)
            {
                widget.ResetChildren();
            }
            steps[current].Widget = null;
        }
        if (listenedButton != null)
        {
            listenedButton.onClick.Remove(clickListener);
        }
        listenedButton = null;
    }

    /// <summary>
    /// Whether the player owns the item of the store step: the one the last scroll step centred.
    /// </summary>
    private bool IsStoreItemOwned()
    {
        int scroll = steps.FindLastIndex(current, s => s.ActionToComplete == RequiredAction.TIMED && !string.IsNullOrEmpty(s.GUIItemName));
        BaseItem item = MenuManager.Instance.CurrentPlayer.Inventory.Find(i => i.Name == steps[scroll].GUIItemName);
        PickupInfo pickup = item as PickupInfo;
        return item != null && !item.IsLocked && (pickup == null || pickup.OwnedAmount > 0);
    }

    private bool IsMission()
    {
        return GameManager.Instance != null;
    }

    private static bool IsMissionStep(TutorialItem step)
    {
        return step.ID.ToString().StartsWith("IN_GAME") || step.ID == TutorialID.FINISH_TUTORIAL;
    }

    private static bool IsMissionTaskDone()
    {
        KillAmountTask task = GameManager.Instance.CurrentQuest.GetTask() as KillAmountTask;
        return task != null && task.GetKilledAmount() >= task.GetToKillAmount();
    }
}
