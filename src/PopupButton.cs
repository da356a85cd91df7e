/*
 * Sets up one popup button from the kind of popup it sits in and from its own GameObject name,
 * then carries out that button's action when it is clicked. The action may go to the store, the
 * game, the tutorial or the save data. InitButton must run before any click: it stores Parent,
 * chooses BtnType and rewrites the button's label to match. OnClick plays a click sound for every
 * type except CANCEL, runs the branch for BtnType, and most branches end in ClosePopup. ClosePopup
 * may clear the main-store overlay, hide the IAP wait popup for notices, play a back sound and
 * deactivate the parent window. SlotParent is filled by PopupSlotItem.Init and used by the slot
 * branches.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupButton : MonoBehaviour
{
    #region constants

    private const string CONFIRM_EXIT = "EXIT";
    private const string CONFIRM_UNLOCK = "UNLOCK";
    private const string CONFIRM_RESET = "RESET";
    private const string CANCEL = "CANCEL";
    private const string CLAIM_REWARD = "CLAIM REWARDS";
    private const string BUY = "BUY";
    private const string EQUIP = "CHANGE";
    private const string CONFIRM_UPGRADE = "UPGRADE";
    private const string OK = "OK";

    private const string STRING_EQUIP = "equip";
    private const string STRING_CONFIRM = "confirm";

	private const string BTN_POSITIVE = "btnPositive";
    private const string BTN_OK = "btnOK";
	private const string BTN_NEGATIVE = "btnNegative";

    private const string LBL_UNLOCK_EQUIP_SLOT = "lblEquipSlot";

    #endregion
    #region fields

    /// <summary>
    /// Unity serializes this public field. InitButton overwrites it only when a popup type and
    /// button name match one of its cases, so any other button keeps its serialized value.
    /// </summary>
    public PopupButtonType BtnType;
    public PopupWindow Parent;
    /// <summary>
    /// Separator that IsEquipPanel uses to take the first underscore-separated token of the popup
    /// type name.
    /// </summary>
    private char[] split = new char[] { '_' };

    #endregion
    #region properties

    /// <summary>
    /// Set through SetParentSlot, which PopupSlotItem.Init calls on every PopupButton under a slot.
    /// The EQUIP_SLOT and UNLOCK_SLOT branches of OnClick read it.
    /// </summary>
    public PopupSlotItem SlotParent { get; private set; }
    #endregion
    #region methods

    public void SetParentSlot(PopupSlotItem slot)
    {
        SlotParent = slot;
    }

    /// <summary>
    /// The buttons are told apart only by GameObject name, btnPositive or btnNegative, so renaming
    /// a button in the scene changes its role. In the exit popup the roles are crossed: the
    /// positive-named button cancels and the negative-named one confirms the exit.
    /// </summary>
    public void InitButton(PopupWindow parent)
    {
        Parent = parent;
        if (Parent == null)
        {
            Debug.LogError("Parent is null");
        }
        if (Parent.PopupType == PopupType.CONFIRM_BUY)
        {
			// Trim lets names with stray surrounding spaces still match the constants.
			if(gameObject.name.Trim() == BTN_POSITIVE)
				BtnType = PopupButtonType.BUY;
			else if(gameObject.name.Trim() == BTN_NEGATIVE)
				BtnType = PopupButtonType.CANCEL;
        }
        else if (Parent.PopupType == PopupType.CONFIRM_EXIT)
        {
			if(gameObject.name.Trim() == BTN_POSITIVE)
				BtnType = PopupButtonType.CANCEL;
			else if(gameObject.name.Trim() == BTN_NEGATIVE)
				BtnType = PopupButtonType.CONFIRM_EXIT;
        }
        else if (Parent.PopupType == PopupType.CONFIRM_UNLOCK_SLOT)
        {
			if(gameObject.name.Trim() == BTN_POSITIVE)
				BtnType = PopupButtonType.UNLOCK_SLOT;
			else if(gameObject.name.Trim() == BTN_NEGATIVE)
				BtnType = PopupButtonType.CANCEL;
        }
        else if (Parent.PopupType == PopupType.CONFIRM_UPGRADE)
        {
			if(gameObject.name.Trim() == BTN_POSITIVE)
				BtnType = PopupButtonType.UPGRADE;
			else if(gameObject.name.Trim() == BTN_NEGATIVE)
				BtnType = PopupButtonType.CANCEL;
        }
        else if (Parent.PopupType == PopupType.LVL_REACHED)
        {
            if (gameObject.name.Trim() == BTN_POSITIVE)
                BtnType = PopupButtonType.CLAIM_REWARD;
        }
        else if (Parent.PopupType == PopupType.NOTICE)
        {
            // A notice gets an OK button only when the window's ShowBtnOK is set. Otherwise the
            // positive button is deactivated and BtnType stays as it was.
            if (gameObject.name.Trim() == BTN_POSITIVE)
            {
                if (parent.ShowBtnOK)
                    BtnType = PopupButtonType.OK;
                else
                    this.gameObject.SetActive(false);
            }
        }
        // This check runs after the chain above, so for any popup type whose name starts with
        // EQUIP_ it has the last word: positive becomes OK and negative becomes CANCEL.
        if (IsEquipPanel())
        {
			if(gameObject.name.Trim().Equals(BTN_POSITIVE))
				BtnType = PopupButtonType.OK;
			else if(gameObject.name.Trim().Equals(BTN_NEGATIVE))
				BtnType = PopupButtonType.CANCEL;
        }

        // Each block puts the caption for the final BtnType on the first UILabel found on the
        // button or its children. Types with no block here, such as EQUIP_SLOT, keep their
        // existing text.
        if (BtnType == PopupButtonType.CONFIRM_EXIT)
        {
            UILabel child = this.GetComponentInChildren<UILabel>();
            if (child != null)
                child.text = CONFIRM_EXIT;
        }
        if (BtnType == PopupButtonType.UNLOCK_SLOT)
        {
            UILabel child = this.GetComponentInChildren<UILabel>();
            if (child != null)
                child.text = CONFIRM_UNLOCK;
        }
		if(BtnType == PopupButtonType.UPGRADE)
		{
			UILabel child = this.GetComponentInChildren<UILabel>();
			if (child != null)
				child.text = CONFIRM_UPGRADE;
		}
        if (BtnType == PopupButtonType.BUY)
        {
            UILabel child = this.GetComponentInChildren<UILabel>();
            if (child != null)
                child.text = BUY;
        }
        if (BtnType == PopupButtonType.OK)
        {
            UILabel child = this.GetComponentInChildren<UILabel>();
            if (child != null)
                child.text = OK;
        }
        if (BtnType == PopupButtonType.CANCEL)
        {
            UILabel child = this.GetComponentInChildren<UILabel>();
            if (child != null)
                child.text = CANCEL;
        }
        if (BtnType == PopupButtonType.CLAIM_REWARD)
        {
            UILabel child = this.GetComponentInChildren<UILabel>();
            if (child != null)
                child.text = CLAIM_REWARD;
        }
    }

    /// <summary>
    /// Example: for CONFIRM_BUY the split gives "CONFIRM", lowercased to "confirm", so the result
    /// is false. A name with no underscore, such as NOTICE, is taken whole and gives "notice", also
    /// false. Only names whose first token is EQUIP return true.
    /// </summary>
    private bool IsEquipPanel()
    {
        if (Parent.PopupType.ToString().Split(split)[0].ToLower().Equals(STRING_EQUIP))
            return true;

        return false;
    }
    /// <summary>
    /// The store overlay is switched off only in the MainMenu scene, and not for the unlock-slot or
    /// notice popups. Every call plays the back sound and deactivates the whole parent window, not
    /// just this button.
    /// </summary>
    public void ClosePopup()
    {
        if (Parent.PopupType != PopupType.CONFIRM_UNLOCK_SLOT &&
            Parent.PopupType != PopupType.NOTICE && 
            SceneManager.GetActiveScene().name == "MainMenu")
        {
            Singleton<MenuManager>.Instance.MainStore.SetOverlay(false);
        }

        // A notice can appear during an in-app purchase, so any UIIAPManager in the scene is told
        // to hide its wait popup.
        if (Parent.PopupType == PopupType.NOTICE)
        {
                if (FindObjectOfType<UIIAPManager>())
                {
                    FindObjectOfType<UIIAPManager>().HideWaitPopup();
                }
        }

        SoundManagerWrapper.PlaySound("Back", 1f);
        Parent.gameObject.SetActive(false);
    }

    #endregion
    /// <summary>
    /// A CANCEL click only gets the back sound from ClosePopup. Any other type plays the click
    /// sound first, and those that close the popup then play the back sound as well.
    /// </summary>
    void OnClick()
    {
		if(BtnType != PopupButtonType.CANCEL)
			SoundManagerWrapper.PlaySound("ShotgunUIClick", 1f);

        switch (BtnType)
        {            
            case PopupButtonType.BUY:

                // BUY does something only when the window is unlocking an item; otherwise the
                // click does nothing and the popup stays open. The tutorial step is sent before
                // CompleteUnlock. The `as` cast passes null when CurrentItem is not a WeaponInfo.
                if (Parent.IsUnlockingItem)
                {
                    if( !Singleton<UITutorialManager>.Instance.CheckFinished() & 
                        Singleton<UITutorialManager>.Instance.CheckPartStore())
                    {
                        Singleton<UITutorialManager>.Instance.ReceiveAction(Tutorial.TutorialID.IN_MENU_CONFIRM_BUY);
                    }
                    Singleton<MenuManager>.Instance.MainStore.CompleteUnlock(Parent.CoinType, Parent.CurrentItem as WeaponInfo);
                    ClosePopup();
                }
                break;
            // On an equip panel, CANCEL calls RefreshStats while OK calls SaveStats, so the two
            // buttons settle the shown stats differently.
            case PopupButtonType.CANCEL:
                if (IsEquipPanel())
                    Singleton<MenuManager>.Instance.MainStore.RefreshStats();
                ClosePopup();
                break;
            case PopupButtonType.OK:
                if (IsEquipPanel())
				{
					Debug.Log("PopupButton OK button: is equip window");
                    Singleton<MenuManager>.Instance.MainStore.SaveStats();
                    if( !Singleton<UITutorialManager>.Instance.CheckFinished() & 
                        Singleton<UITutorialManager>.Instance.CheckPartStore())
                    {
                        Singleton<UITutorialManager>.Instance.ReceiveAction(Tutorial.TutorialID.IN_MENU_CLICK_OK_EQUIP_WINDOW);
                    }
				}

                ClosePopup();
         		break;
            // The popup is closed first. When the exit did not come from pause, the failure popup
            // is hidden, the weapon is deselected, time is slowed to 0.1 and the mission end is
            // invoked. When it did come from pause, an unfinished tutorial is reset and logged
            // before returning to the main menu.
            case PopupButtonType.CONFIRM_EXIT:
                ClosePopup();
                if (!Parent.ExitFromPause)
                {
                    Singleton<PopupManager>.Instance.HideGameFailed();
                    Singleton<PlayerManager>.Instance.SelectNoWeapon();
                    
                    Time.timeScale = .1f;
                    Singleton<GameManager>.Instance.InvokeMissionEnd(true);
                }
                else
                {
                    if( !Singleton<UITutorialManager>.Instance.CheckFinished() )
                    {
                        Singleton<UITutorialManager>.Instance.ResetTutorial();
                        AnalyticsManager.NewDesignEvent("TutorialResetOnExitGame");
                    }
                    Singleton<GameManager>.Instance.ExitToMainMenu();
                }
                break;

            case PopupButtonType.UPGRADE:
                            
                Singleton<MenuManager>.Instance.MainStore.CompleteUpgrade(Parent.CoinType, Parent.CurrentItem);
                ClosePopup();
                break;
            // EQUIP_SLOT depends on SlotParent and leaves the popup open.
            case PopupButtonType.EQUIP_SLOT:
                SlotParent.UpdateSlotItem();
                break;
            case PopupButtonType.CLAIM_REWARD:
                Singleton<MenuManager>.Instance.ClaimLevelUpReward();
                ClosePopup();
                break;

            // Outside the confirm-unlock popup this only starts the unlock through
            // BeginUnlockSlot. Inside it, the matching save flag is set and the slot is shown
            // unlocked and empty. CompleteSlotUnlock then runs with the stored default value and
            // the popup closes. For any other slot type no flag is saved, but CompleteSlotUnlock
            // still runs.
            case PopupButtonType.UNLOCK_SLOT:
                if(Parent.PopupType != PopupType.CONFIRM_UNLOCK_SLOT)
                    Singleton<MenuManager>.Instance.MainStore.BeginUnlockSlot(SlotParent);
                else
                {
                    if (SlotParent.SlotType == HUDSlot.WEAPON_SECOND)
                    {
                        SaveManager.SetBool("unl_weap_slot", true);
                        SlotParent.SetLocked(false);
                        SlotParent.SetEmpty();
                    }
                    else if (SlotParent.SlotType == HUDSlot.BOOST_SECOND)
                    {
                        SaveManager.SetBool("unl_boost_slot", true);
                        SlotParent.SetLocked(false);
                        SlotParent.SetEmpty();
                    }
                    else if (SlotParent.SlotType == HUDSlot.BOOST_THIRD)
                    {
                        SaveManager.SetBool("unl_boost_slot_2", true);
                        SlotParent.SetLocked(false);
                        SlotParent.SetEmpty();
                    }
                    Singleton<MenuManager>.Instance.MainStore.CompleteSlotUnlock((int)SaveManager.DefaultValues.HUD_SLOT_UNLOCK);
                    
                    ClosePopup();
                    
                }
                break;
        }
        
    }

}
