/*
 * Collects the UITab children of this object and selects them by GameObject name, remembering the
 * current one. The list is built lazily on first use, and each tab is initialized there. Enabling
 * the object selects the settings tab and runs its action.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITabManager : MonoBehaviour
{
    public const string TAB_WEAPONS = "btnTabWeapons";
    public const string TAB_ITEMS = "btnTabItems";
    public const string TAB_BOOSTS = "btnTabBoosts";
    public const string TAB_GOLD = "btnTabGoldStore";
    public const string TAB_CASH = "btnTabCashStore";
    public const string TAB_SETTINGS = "btnTabSettings";


    private List<UITab> tabs;
    private UITab currentActive;

    /// <summary>
    /// Initialises lazily because a tab may be clicked before OnEnable has run. Every tab that is
    /// switched on passes here, so exc becomes the current tab.
    /// </summary>
    public void DeactivateOthers(UITab exc)
    {
        if (tabs == null)
        {
            Init();
        }

        currentActive = exc;
        foreach (UITab tb in tabs)
        {
            if (tb != exc)
            {
                tb.Deactivate();
            }
        }
    }

    private void Init()
    {
        if (tabs == null)
        {
            tabs = new List<UITab>();
        }

        // Inactive children are included, so hidden tabs are also registered and initialized; this
        // runs once because every caller checks for a null list first.
        foreach (UITab t in gameObject.GetComponentsInChildren<UITab>(true))
        {
            tabs.Add(t);
            t.Init();
        }
    }

    void OnEnable()
    {
        ActivateDefault();
    }

    public void Activate(string toActivate)
    {
        if (tabs == null)
        {
            Init();
        }

        // The first tab with a matching name is used, and an unknown name is silently ignored.
        UITab t = tabs.Find(obj => obj.gameObject.name == toActivate);
        if (t != null)
        {
            t.Activate();
            currentActive = t;
        }
    }

    public void ActivateWithoutExecute(string toActivate)
    {
        if (tabs == null)
        {
            Init();
        }

        UITab t = tabs.Find(obj => obj.gameObject.name == toActivate);
        if (t != null)
        {
            t.ActivateWithoutExecute();
            currentActive = t;
        }
    }

    public bool IsWeaponsTabActive()
    {
        // Returns false until some tab has been selected.
        if (currentActive != null && currentActive.name == TAB_WEAPONS)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Activates the store.
    /// </summary>
    public void ActivateStore()
    {
        if (tabs == null)
        {
            Init();
        }

        // currentActive is updated through the tab's call back into DeactivateOthers.
        UITab t = tabs.Find(obj => obj.gameObject.name == TAB_WEAPONS);
        if (t != null)
        {
            t.Activate();
        }
    }

    /// <summary>
    /// Activates the default.
    /// </summary>
    public void ActivateDefault()
    {
        if (tabs == null)
        {
            Init();
        }

        UITab settings = null;
        // With no settings tab present, nothing is selected on enable.
        settings = tabs.Find(obj => obj.gameObject.name == TAB_SETTINGS);

        if (settings != null)
        {
            settings.Activate();
        }
    }
}
