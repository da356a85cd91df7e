/*
 * Scene-wide singleton that holds a reference to each popup window and opens or hides them for the
 * rest of the game. Each Show method activates the window's GameObject before calling that
 * window's own setup method, and logs an error when the reference is unassigned. Most menu popups
 * first call HideWeaponOverlay, which turns the main-store overlay on in the MainMenu scene;
 * PopupButton.ClosePopup or HideNotice later turns it off. Confirm-buy, confirm-upgrade and the
 * generic confirm all share PopupConfirm, and level-required and notice share PopupNotice. So
 * opening one of these reconfigures the single window that the others also use.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class PopupManager : Singleton<PopupManager>
{
    #region fields

    public PopupWindow PopupConfirm;
    public PopupWindow PopupUnlockSlot;
	public PopupWindow PopupExit;
    public PopupWindow PopupNotice;
    public PopupWindow PopupLevlReached;
    public PopupWindow PopupFinished;
    
	public PopupWindow GameFailed;
    public PopupWindow GamePaused;
    public PopupWindow PopupEquip;

    #endregion
    
    #region methods

    /// <summary>
    /// While the tutorial is unfinished its panel is hidden so it does not cover the pause menu.
    /// The window is activated before ShowGamePaused sets it up.
    /// </summary>
    public void ShowGameMenu()
    {
		if (GamePaused != null)
		{
            GamePaused.gameObject.SetActive(true);
            if (!Singleton<UITutorialManager>.Instance.CheckFinished())
            {
                Singleton<UITutorialManager>.Instance.HidePanel();
            }
			GamePaused.ShowGamePaused();
		}
		else
		{
			Debug.LogError("GamePaused is null");
		}
    }

	public void HideGameMenu()
	{
		if (GamePaused != null)
		{
			GamePaused.gameObject.SetActive(false);
		}
		else
		{
			Debug.LogError("GamePaused is null");
		}
	}

    /// <summary>
    /// The pause and failure windows leave the store overlay untouched.
    /// </summary>
    public void ShowGameFailed()
    {
        if (GameFailed != null)
        {
            GameFailed.gameObject.SetActive(true);
            GameFailed.ShowGameFailed();
        }
        else
        {
            Debug.LogError("GameFailed is null");
        }
    }

    public void HideGameFailed()
    {
        if (GameFailed != null)
        {
            GameFailed.gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("GameFailed is null");
        }
    }



    /// <summary>
    /// Unlike HideWeaponOverlay, this clears the overlay in any scene, not only MainMenu.
    /// </summary>
    public void HideNotice()
    {
        if (PopupNotice != null)
        {
            Singleton<MenuManager>.Instance.MainStore.SetOverlay(false);
            PopupNotice.gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("PopupNotice is null");
        }
    }

    /// <summary>
    /// Turns the store overlay on, but only when the loaded level is MainMenu. Popups opened during
    /// gameplay skip the store call.
    /// </summary>
    private void HideWeaponOverlay()
    {
        if (Application.loadedLevelName == "MainMenu")
            Singleton<MenuManager>.Instance.MainStore.SetOverlay(true);
    }
    public void ShowPopupConfirmBuy(PopupType popupType, CoinType coinType, bool unlocking, WeaponInfo wi, int price)
    {
        if (PopupConfirm != null)
        {
            HideWeaponOverlay();
            PopupConfirm.gameObject.SetActive(true);
            PopupConfirm.ShowPopupConfirmPurchase(popupType, coinType, unlocking, wi, price);
        }
        else
        {
            Debug.LogError("PopupConfirmBuy is null");
        }
    }
	public void ShowPopupConfirmUpgrade(PopupType popupType, CoinType coinType, BaseItem item)
	{
		if (PopupConfirm != null)
		{
			HideWeaponOverlay();
			PopupConfirm.gameObject.SetActive(true);
			PopupConfirm.ShowPopupConfirmUpgrade(popupType, coinType, item);
		}
		else
		{
			Debug.LogError("PopupConfirmUpgrade is null");
		}
	}

    public void ShowPopupUnlockSlot(PopupType popupType, PopupSlotItem slotItem, string item, string price)
    {
        if (PopupUnlockSlot != null)
        {
            HideWeaponOverlay();
            PopupUnlockSlot.gameObject.SetActive (true); 
            PopupUnlockSlot.ShowPopupUnlockSlot(popupType, slotItem, item, price);
        }
        else
        {
            Debug.LogError("ShowPopupUnlockSlot is null");
        }
    }

	public void ShowPopupConfirmExit(PopupType popupType, bool fromPause)
	{
		if (PopupExit != null)
		{
			HideWeaponOverlay();
			PopupExit.gameObject.SetActive(true);
			PopupExit.ShowPopupConfirmExit(popupType, fromPause);
		}
		else
		{
			Debug.LogError("PopupExit is null");
		}
	}
	/// <summary>
	/// activeSelf reports the window's own active flag even when one of its parents is inactive.
	/// </summary>
	public bool IsEquipPopupActive()
	{
		return PopupEquip.gameObject.activeSelf;
	}
	public void ShowPopupEquip(PopupType popupType)
	{
		if (PopupEquip != null)
		{
			HideWeaponOverlay();
			PopupEquip.gameObject.SetActive(true);
			PopupEquip.ShowPopupEquip(popupType);
		}
		else
		{
			Debug.LogError("PopupEquip is null");
		}
	}
    /// <summary>
    /// msg is a composite format string and lvlReq fills its {0}. For example, "Requires level {0}"
    /// with 5 becomes "Requires level 5". The title is fixed and the OK button is always requested.
    /// </summary>
    public void ShowPopupLevelReq(PopupType popupType, string msg, int lvlReq)
    {
        if (PopupNotice != null)
        {
            HideWeaponOverlay();
            PopupNotice.gameObject.SetActive(true);
            PopupNotice.ShowPopupNotice(popupType, string.Format(msg, lvlReq), "LEVEL REQUIRED", true);
        }
        else
        {
            Debug.LogError("PopupLevlReq is null");
        }
    }
    public void ShowPopupNotice(PopupType popupType, string msg, string title, bool showOK)
    {
        if (PopupNotice != null)
        {
            HideWeaponOverlay();
            Debug.Log("Show POPUP NOTICE");
            PopupNotice.gameObject.SetActive(true);
            PopupNotice.ShowPopupNotice(popupType, msg, title, showOK);
        }
        else
        {
            Debug.LogError("PopupNotice is null");
        }
    }

    public void ShowPopupLevelReached(PopupType popupType, int lvl, Queue<Reward> rewards)
    {
        if (PopupLevlReached != null)
        {
            HideWeaponOverlay();
            PopupLevlReached.gameObject.SetActive(true);
            PopupLevlReached.ShowPopupLvlReached(popupType, lvl, rewards);
        }
        else
        {
            Debug.LogError("PopupLevlReached is null");
        }
    }
	public void ShowPopupConfirm(PopupType popupType)
	{
		if (PopupConfirm != null)
		{
			HideWeaponOverlay();
            PopupConfirm.gameObject.SetActive (true);
			PopupConfirm.ShowPopupConfirm(popupType);
		}
		else
		{
			Debug.LogError("PopupConfirm is null");
		}
	}

    /// <summary>
    /// The queue of counters and the failed flag go unchanged to the finished window.
    /// </summary>
    public void ShowPopupFinished(string mission, Queue<PopupWindow.IntCounter> list, bool failed)
    {
        if (PopupFinished != null)
        {
            HideWeaponOverlay();
            PopupFinished.gameObject.SetActive(true);
            PopupFinished.ShowPopupFinished(mission, list, failed);
        }
        else
        {
            Debug.LogError("PopupFinished is null");
        }
    }

    #endregion
}
