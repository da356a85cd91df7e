/*
 * Drives one HUD button. Init caches the icon child sprite, the UIButton and, on the buy-ammo
 * button, a HUDText, then calls LoadItems. LoadItems binds the button to the player's equipped
 * item for its HudButtonType, or deactivates the button when that item is missing or empty. On a
 * click while the game is not paused, OnClick acts on the slot type (use a pickup, switch to
 * melee) and on the object's name (pause, buy ammo), then reports shoot, reload or buy-ammo
 * presses to an unfinished tutorial. OnPress only records whether the button is held.
 */
using UnityEngine;
using System;

public class HUDButton : MonoBehaviour {

	/// <summary>
	/// Buttons that are not item slots are recognised by comparing gameObject.name with these
	/// strings, so renaming the object in the scene changes what a click does.
	/// </summary>
	private const string BTN_PAUSE = "btnPause";
	public const string BTN_SHOOT = "btnShoot";
	public const string BTN_RELOAD = "btnReload";
	public const string BTN_BUY_AMMO = "btnBuyAmmo";

	private const string LBL_OWNED = "lblOwned";

	// Input property
	public HUDSlot HudButtonType;

	private UILabel lblOwned;
	private UIButton btn;
	private UISprite icon;
	private BaseItem pi;
	private string btnName;
    private Color normalColor;
    private Color greyedOut;
    /// <summary>
    /// Set by OnPress: true while the button is held, false after release.
    /// </summary>
    public bool IsPressed { get; set; }
    private ExplosionObjectType explosionBtnType; 

    private HUDText ammoText;

	/// <summary>
	/// Floats "- :cash: &lt;amount&gt;" above the button. Only the buy-ammo button has ammoText, so
	/// on any other button this does nothing.
	/// </summary>
	void AddAmmoText(string amnt)
	{
		if (ammoText != null) 
		{
			Singleton<HUDManager>.Instance.AddUITextCash ("-", ref ammoText, amnt);
		}
	}

    void AddNoFunds(string msg)
    {
        if(ammoText != null)
        {
            Singleton<HUDManager>.Instance.AddUITextNoFunds(ref ammoText, msg);
        }
    }

	/// <summary>
	/// Sets up the references that LoadItems, UseItem and OnClick read.
	/// </summary>
	public void Init()
	{
		// There is possible to create as child with icon for button ... because sprite cannot handle it ... 
		Transform trIcon = transform.Find("icon");
		if(trIcon != null)
		{
			icon = trIcon.GetComponent<UISprite>();
		}
        greyedOut = new Color(116f, 116f, 116f, 255f);
		// Get btn name
		btnName = gameObject.name;

		btn = gameObject.GetComponent<UIButton>();
		if (gameObject.name.Equals(BTN_BUY_AMMO))
		{
			ammoText = gameObject.GetComponentInChildren<HUDText>();
		}
		LoadItems ();
	}

	/// <summary>
	/// Looks up the equipped item whose EquipSlot matches HudButtonType. Item slots need a
	/// PickupInfo with OwnedAmount above zero and show "xN". The melee slot needs a melee
	/// WeaponInfo and shows its icon. Every other outcome deactivates the button and returns early.
	/// HudButtonType values outside the three cases leave pi null.
	/// </summary>
	void LoadItems()
	{
        switch (HudButtonType)
		{
		case HUDSlot.ITEM_PRIMARY:
            // The single & evaluates both bool operands but gives the same result as &&.
            pi = Singleton<PlayerManager>.Instance.CurrentPlayer.Inventory.Find(it => it.IsEquipped & it.EquipSlot == HUDSlot.ITEM_PRIMARY);
					
			// GetType() == typeof(PickupInfo) matches only that exact type, not subclasses.
			// Example: OwnedAmount 3 sets the label to "x3".
			if(pi != null && pi.GetType() == typeof(PickupInfo))
			{
				lblOwned = gameObject.GetComponentInChildren<UILabel>();
                if ((pi as PickupInfo).OwnedAmount > 0)
                {
                    lblOwned.text = "x" + (pi as PickupInfo).OwnedAmount.ToString();
                }
                else
                {
                    gameObject.SetActive(false);
                    return;
                }
			}
			else
			{
				gameObject.SetActive(false);
				return;
			}			
			break;
		case HUDSlot.ITEM_SECONDARY:
            pi = Singleton<PlayerManager>.Instance.CurrentPlayer.Inventory.Find(it => it.IsEquipped & it.EquipSlot == HUDSlot.ITEM_SECONDARY);
			if(pi != null && pi.GetType() == typeof(PickupInfo))
			{
                lblOwned = gameObject.GetComponentInChildren<UILabel>();
                if ((pi as PickupInfo).OwnedAmount > 0)
                {
                    lblOwned.text = "x" + (pi as PickupInfo).OwnedAmount.ToString();
                }
                else
                {
                    gameObject.SetActive(false);
                    return;
                }
			}
			else
			{
				gameObject.SetActive(false);
				return;
			}			
			break;
		case HUDSlot.MELEE_FIRST:
            pi = Singleton<PlayerManager>.Instance.CurrentPlayer.Inventory.Find(it => it.IsEquipped & it.EquipSlot == HUDSlot.MELEE_FIRST);
			if(pi != null && pi.GetType() == typeof(WeaponInfo) && (pi as WeaponInfo).IsMelee)
			{
                icon.spriteName = pi.Icon;
                btn.normalSprite = pi.Icon;
			}
			else
			{
				gameObject.SetActive(false);
				return;
			}
			break;
		}
        // Only item slots get this far with lblOwned set. The pickup's sprite is applied to both
        // the button and the icon, and the icon width is the sprite width minus 10 (SpriteSizeX
        // 100 gives 90).
        if(pi != null && pi is PickupInfo && lblOwned != null)
        {
            // Captures the icon's current color before any tint, so the owned case below restores
            // the original look.
            normalColor = icon.color;
            PickupInfo pup = pi as PickupInfo;
            btn.normalSprite = pup.Icon;
            icon.spriteName = pup.Icon;
            icon.SetDimensions(pup.SpriteSizeX-10,pup.SpriteSizeY);
                    if (pup.OwnedAmount > 0)
                    {
                        icon.color = normalColor;
                        lblOwned.color = normalColor;
                    }
                    else
                    {
                        icon.color = greyedOut;
                        lblOwned.color = Color.red;    
                        lblOwned.text = string.Empty;
                    }
        }

	}

    /// <summary>
    /// Re-reads OwnedAmount after a use. A positive count shows "xN"; zero, or an item that is not
    /// a pickup, shows "x0" in SaveManager's red color.
    /// </summary>
    void RefreshOwned()
    {
        PickupInfo pickup = pi as PickupInfo;
        if (pickup != null && pickup.OwnedAmount > 0)
        {
            lblOwned.text = "x" + pickup.OwnedAmount.ToString();
        }
        else
        {
            lblOwned.color = SaveManager.Colors.COLOR_RED_2;
            lblOwned.text = "x0";
        }
    }

    /// <summary>
    /// Consumes one unit of the bound pickup. Each type first asks PlayerManager whether a medkit
    /// is needed or an explosive may be spawned. If so, the item is decremented, the effect
    /// applied, the label refreshed and an analytics event logged with the player's hit points. If
    /// the check fails, nothing is used. With nothing owned, only the label is refreshed.
    /// </summary>
    void UseItem()
    {
        if(pi != null && (pi as PickupInfo).OwnedAmount > 0)
        {
            
            PickupInfo pick = pi as PickupInfo;
                    Debug.Log("UseItem: type is " + pick.Type.ToString());
                    switch (pick.Type)
                    {
                        
                        case PickupType.HEALTH:
                            if (Singleton<PlayerManager>.Instance.NeedsMedkit(pick.Value))
                            {
                                // The count is decremented before the effect is applied, so
                                // RefreshOwned below already sees the new count.
                                Singleton<PlayerManager>.Instance.CurrentPlayer.UpdateItem(pi.ID, new ItemOperation(ItemOperationType.DECREMENT_PICKUP_OWNED, 1));
                                Singleton<PlayerManager>.Instance.UseMedkit(pick.Value);
                                SoundManagerWrapper.PlaySound("pickup_health_1", 1f);
                                RefreshOwned();
                                AnalyticsManager.NewDesignEvent("UseMedkit", (int)Singleton<PlayerManager>.Instance.FPSPlayerObj.hitPoints);
                            }
                        break;
                        case PickupType.MINE:
                            if (Singleton<PlayerManager>.Instance.CanSpawnNewExplosives(ExplosionObjectType.MINE))
                            {
                                Singleton<PlayerManager>.Instance.CurrentPlayer.UpdateItem(pi.ID, new ItemOperation(ItemOperationType.DECREMENT_PICKUP_OWNED, 1));
                                Singleton<PlayerManager>.Instance.ThrowExplosive(ExplosionObjectType.MINE);
                                RefreshOwned();
                                AnalyticsManager.NewDesignEvent("UseMine", (int)Singleton<PlayerManager>.Instance.FPSPlayerObj.hitPoints);
                            }
                            break;
                        case PickupType.GRENADE:
                            if (Singleton<PlayerManager>.Instance.CanSpawnNewExplosives(ExplosionObjectType.GRENADE))
                            {                                
                                Singleton<PlayerManager>.Instance.CurrentPlayer.UpdateItem(pi.ID, new ItemOperation(ItemOperationType.DECREMENT_PICKUP_OWNED, 1));
                                Singleton<PlayerManager>.Instance.ThrowExplosive(ExplosionObjectType.GRENADE);
                                RefreshOwned();
                                AnalyticsManager.NewDesignEvent("UseGrenade", (int)Singleton<PlayerManager>.Instance.FPSPlayerObj.hitPoints);
                            }
                            break;
                        // Any other pickup type consumes nothing.
                        default:
                            break;

                    }
                    
        } 
        else
        {
                RefreshOwned();
        }
	}

	/// <summary>
	/// Checks are independent rather than exclusive: slot type first, then object name.
	/// HandleTutorial runs on every click made while the game is not paused.
	/// </summary>
	private void OnClick()
	{
		if(!Singleton<GameManager>.Instance.IsPaused)
		{
            switch (HudButtonType)
			{
			case HUDSlot.ITEM_PRIMARY:
				UseItem();
				break;
			case HUDSlot.ITEM_SECONDARY:
				UseItem();
				break;
            }
			
			if(HudButtonType == HUDSlot.MELEE_FIRST)
			{
				Singleton<PlayerManager>.Instance.SwitchToMelee();
			}

			if(gameObject.name.Equals(BTN_PAUSE))
			{
                SoundManagerWrapper.PlaySound("ShotgunUIClick",0.9f);
				Singleton<GameManager>.Instance.PauseGame();
			}

			// FreezeBuyAmmo on the player's input component blocks buying. BuyAmmo returns the
			// number of bullets bought: 30 shows "- :cash: 30". Zero shows "NOT ENOUGH CASH"
			// unless the current weapon is melee.
			if(gameObject.name.Equals(BTN_BUY_AMMO) && !Singleton<PlayerManager>.Instance.FPSPlayerObj.InputComponent.FreezeBuyAmmo)
			{
				// Add new bullets
				int ammo = Singleton<PlayerManager>.Instance.BuyAmmo();
				if(ammo > 0)
				{
					AddAmmoText(ammo.ToString());
				}
                else if(!Singleton<PlayerManager>.Instance.CurrentWeponInfo.IsMelee)
                {
                    AddNoFunds("NOT ENOUGH CASH");
                }
			}

			HandleTutorial();
		}
	}

	/// <summary>
	/// Does nothing once CheckFinished reports the tutorial done. The matching is by object name,
	/// as in OnClick.
	/// </summary>
	void HandleTutorial()
	{
		if(!Singleton<UITutorialManager>.Instance.CheckFinished())
		{
			if(gameObject.name.Equals(BTN_SHOOT))
			{
				Singleton<UITutorialManager>.Instance.ReceiveAction(Tutorial.TutorialID.IN_GAME_SHOOT);
			}
			if(gameObject.name.Equals(BTN_RELOAD))
			{
				Singleton<UITutorialManager>.Instance.ReceiveAction(Tutorial.TutorialID.IN_GAME_RELOAD);
			}
			if(gameObject.name.Equals(BTN_BUY_AMMO))
			{
				Singleton<UITutorialManager>.Instance.ReceiveAction(Tutorial.TutorialID.IN_GAME_BUY_AMMO);
			}
		}
	}

    void OnPress(bool isDown)
    {
        IsPressed = isDown;
    }

}
