/*
 * Runs one NGUI popup panel whose Show methods set PopupType and the labels, pass this window to
 * every child PopupButton, and keep the chosen item, coin type and flags in read-only properties.
 * The equip variant fills slot items from the player's inventory and unequips used-up pickups. The
 * level-reached variant clones a template entry per reward, updates the inventory and saves. The
 * mission-end variant stores a queue of IntCounter rows that FixedUpdate counts up one label at a
 * time, pausing 0.2 s between rows, until a click shows every remaining value at once; then the
 * complete button appears.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class PopupWindow : MonoBehaviour
{
	/// <summary>
	/// One row of the end-of-mission tally: ID picks the label in SetNextLabel, CountValue is the
	/// final number and DivideBy is the amount added per FixedUpdate tick, so DivideBy must not be
	/// zero.
	/// </summary>
	public class IntCounter
	{
		public string ID; public int DivideBy; public int CountValue;
		public IntCounter(string id, int div, int cntVal)
		{
			ID = id;
			DivideBy = div;
			CountValue = cntVal;
		}
	}

	// popup messages
	public const string SPRITE_GOLD = " :gold: ";
	public const string SPRITE_CASH = " :cash: ";
	
	public const string TITLE_WAIT = "PLEASE WAIT...";
	public const string TITLE_CONF_BUY = "CONFIRM PURCHASE";
	public const string TITLE_CONF_UPGRADE = "CONFIRM UPGRADE";
	public const string TITLE_CONF_UNLOCK_SLOT = "CONFIRM UNLOCK";
	public const string TITLE_NOTICE = "NOTICE";
	public const string TITLE_PLEASE_WAIT = "PLEASE WAIT...";
	public const string TITLE_EXIT = "CONFIRM EXIT";
	public const string TITLE_EQUIP_WEAP = "EQUIP WEAPONS";
	public const string TITLE_EQUIP_ITEMS = "EQUIP ITEMS/BOOSTS";
	public const string TITLE_LVL_REQ = "LEVEL REQUIRED";
	public const string TITLE_LVL_REACHED = "LEVEL {0} REACHED!";
	public const string TITLE_CONF_RESET = "RESET SETTINGS?";

	public const string MSG_CONFIRM_BUY = "Buy {0} for {1} ?";
	public const string MSG_CONFIRM_UPGRADE = "Upgrade {0} for {1} ?";
	public const string MSG_CONFIRM_UNLOCK_SLOT = "Unlock {0} for {1} ?";
	public const string MSG_MAX_UPGRADE_REACHED = "You have fully upgraded this weapon.";
	public const string MSG_LVL_REQ = "You need to reach level {0} to buy this item with :cash:. You can use :gold: to unlock it now.";
	public const string MSG_LVL_REQ_UPG = "You need to reach level {0} to upgrade this item.";
	public const string MSG_RESET_SETTINGS = "Reset all settings to default?";
	public const string MSG_EXIT = "Are you sure you want to exit? You will lose progress in the current mission.";

	public const string MSG_BEGIN_PURCHASE = "Initiating Purchase...";
	public const string MSG_PURCHASE_COMPLETED = "Transaction successful. \n {0} {1} has been added to your balance.";
	public const string MSG_PURCHASE_CANCELLED = "Transaction cancelled by user.";
	public const string MSG_NO_REWARDED_ADS_AVAIL = "There are currently no videos available. Please check back later.";
	public const string MSG_NO_REWARDED_APPS_AVAIL = "There are currently no apps available. Please check back later.";
	public const string MSG_PURCHASE_FAILED = "Transaction failed! Error message: {0}";
	public const string MSG_PURCHASE_FAILED_VERIFY = "Transaction failed! Couldn't verify your purchase.";
	public const string MSG_PURCHASE_FAILED_CONN = "Transaction failed! Please ensure that you have an active internet connection.";
	public const string MSG_PURCHASE_ASK_TO_BUY = "Transaction is awaiting approval - Ask To Buy is enabled on this phone. You will receive a notification when your purchase is approved.";
	public const string MSG_GAME_CENTER_NOT_CONN = "Game Center not connected. Please try again in a moment.";

	/// <summary>
	/// These are the IntCounter IDs that SetNextLabel switches on; an ID that matches none of them
	/// leaves currentLabelObj pointing at the previous label.
	/// </summary>
	public const string LBL_MONEYFOUND = "lblMoneyFound";
	public const string LBL_MISSIONREWARD = "lblMissionReward";
	public const string LBL_GOLDREWARD = "lblGoldReward";
	public const string LBL_XPREWARD = "lblXpReward";
	public const string LBL_ZOMBIES = "lblZombies";

	/// <summary>
	/// Each Show method sets only the properties its own case uses, so the others keep values from
	/// an earlier popup shown on this same instance.
	/// </summary>
	public BaseItem CurrentItem { get; private set; }
	public ObscuredBool IsUnlockingItem { get; private set; }
	public List<PopupSlotItem> SlotItems { get; private set; }
	public CoinType CoinType { get; private set; }
	public PopupType PopupType { get; private set; }
	public bool ShowBtnOK { get; private set; }
	public bool ExitFromPause { get; private set; }

	private const string PLACEHOLDER_TAG = "UIPlaceholder";

	[SerializeField]
	private UILabel lblTitle;
	[SerializeField]
	private UILabel lblMission;
	[SerializeField]
	private UILabel lblMessage;
	[SerializeField]
	private GameObject UIParticleEffect;
	[SerializeField]
	private UILabel lblMoneyFound;
	[SerializeField]
	private UILabel lblMissionReward;
	[SerializeField]
	private UILabel lblGoldReward;
	[SerializeField]
	private UILabel lblXpReward;
	[SerializeField]
	private UILabel lblZombies;
	[SerializeField]
	private GameObject scrollView;
	[SerializeField]
	private GameObject baseItem;
	[SerializeField]
	private GameObject WeaponsWindow;
	[SerializeField]
	private GameObject ItemWindow;
	[SerializeField]
	private UIWidget btnComplete;
	[SerializeField]
	private UILabel lblRevive;

	/// <summary>
	/// Rows not yet counted, handed over by ShowPopupFinished; FixedUpdate reads its Count once
	/// beginCount is true, so it must be set before that.
	/// </summary>
	private System.Collections.Generic.Queue<IntCounter> intQueue;

	/// <summary>
	/// Null means no row is in progress, which tells FixedUpdate to dequeue the next row or finish.
	/// </summary>
	private IntCounter currentIntCounter = null;

	private UILabel currentLabelObj = null;

	private bool beginCount = false;
	/// <summary>
	/// Set by OnClick and cleared only in Awake, so after one click every later tally on this
	/// instance shows its values at once.
	/// </summary>
	private bool interruptCount = false;
	/// <summary>
	/// Running value shown on currentLabelObj; SetNextLabel resets it to 0 for each row.
	/// </summary>
	private int curCountValue = 0;

	private TweenAlpha tweenAlpha;

	public const int ADD_SPEED = 500;
	public const int ADD_SPEED_FAST = 100;
	public const int ADD_SPEED_FAST_2 = 200;

	void Awake()
	{
		beginCount = false;
		interruptCount = false;
	}

	/// <summary>
	/// The true argument includes inactive children, so buttons inside a hidden sub-window are
	/// wired to this popup as well.
	/// </summary>
	private void SetParent(GameObject parent)
	{
		foreach (PopupButton button in parent.GetComponentsInChildren<PopupButton>(true))
		{
			button.InitButton(this);
		}
	}

	/// <summary>
	/// Only UNLOCK_SLOT buttons receive the slot; other buttons under parent are left as SetParent
	/// wired them.
	/// </summary>
	private void SetSlotItem(GameObject parent, PopupSlotItem slotItem)
	{
		foreach (PopupButton button in parent.GetComponentsInChildren<PopupButton>(true))
		{
			if (button.BtnType == PopupButtonType.UNLOCK_SLOT)
			{
				button.SetParentSlot(slotItem);
			}
		}
	}

	#region Public methods

	/// <summary>
	/// Only CONFIRM_UPGRADE fills the labels; any other type just records PopupType and rewires the
	/// buttons. The price comes from MainStore.GetUpgradePrice with the item cast to IUpgradable,
	/// and the message shows the cash sprite tag followed by the coloured price.
	/// </summary>
	public void ShowPopupConfirmUpgrade(PopupType popupType, CoinType coinType, BaseItem item)
	{
		this.PopupType = popupType;

		SetParent(this.gameObject);

		switch (popupType)
		{
			case PopupType.CONFIRM_UPGRADE:
				CurrentItem = item;
				this.CoinType = coinType;

				lblTitle.text = PopupWindow.TITLE_CONF_UPGRADE;
				lblMessage.text = string.Format(
				                      PopupWindow.MSG_CONFIRM_UPGRADE
				                      , item.Name
				                      , (SPRITE_CASH + Helpers.GetColoredString(SaveManager.Colors.COLOR_CASH, Helpers.GetStringWithCommas(Singleton<MenuManager>.Instance.MainStore.GetUpgradePrice(item as IUpgradable))))
				                  );
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// The caller supplies the price; CASH and GOLD each pick their own sprite tag and colour, and
	/// any other coin type leaves lblMessage with its previous text.
	/// </summary>
	public void ShowPopupConfirmPurchase(PopupType popupType, CoinType coinType, bool unlockingItem,
		WeaponInfo wi, int price)
	{
		this.PopupType = popupType;
		
		SetParent(this.gameObject);
		
		switch (popupType)
		{
			case PopupType.CONFIRM_BUY:
				CurrentItem = wi;
				IsUnlockingItem = unlockingItem;
				this.CoinType = coinType;

				lblTitle.text = PopupWindow.TITLE_CONF_BUY;
				if (coinType == CoinType.CASH)
				{
					lblMessage.text = string.Format(
						PopupWindow.MSG_CONFIRM_BUY
						, wi.Name
						, (PopupWindow.SPRITE_CASH + Helpers.GetColoredString(SaveManager.Colors.COLOR_CASH, Helpers.GetStringWithCommas(price)))
					);
				}
				else if (this.CoinType == CoinType.GOLD)
				{
					lblMessage.text = string.Format(
						PopupWindow.MSG_CONFIRM_BUY
						, wi.Name
						, (PopupWindow.SPRITE_GOLD + Helpers.GetColoredString(SaveManager.Colors.COLOR_GOLD, Helpers.GetStringWithCommas(price)))
					);
				}
				
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Slot unlocks are always priced in gold, and the price arrives already as a string.
	/// </summary>
	public void ShowPopupUnlockSlot(PopupType popupType, PopupSlotItem slotItem, string item, string price)
	{
		this.PopupType = popupType;
		
		SetParent(this.gameObject);
		SetSlotItem(this.gameObject, slotItem);
		
		switch (popupType)
		{
			case PopupType.CONFIRM_UNLOCK_SLOT:
				// The coin type is fixed here rather than taken from the caller.
				this.CoinType = CoinType.GOLD;
				
				lblTitle.text = PopupWindow.TITLE_CONF_UNLOCK_SLOT;
				lblMessage.text = string.Format(
					PopupWindow.MSG_CONFIRM_UNLOCK_SLOT
					, item
					, (PopupWindow.SPRITE_GOLD + Helpers.GetColoredString(SaveManager.Colors.COLOR_GOLD, Helpers.GetStringWithCommas(price)))
				);
				
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// NOTICE and LVL_REQUIRED are handled identically; for any other type the labels and ShowBtnOK
	/// stay as they were.
	/// </summary>
	public void ShowPopupNotice(PopupType popupType, string msg, string title,
		bool showOK)
	{
		this.PopupType = popupType;
		
		SetParent(this.gameObject);

		switch (popupType)
		{
			case PopupType.NOTICE:
				this.lblTitle.text = title;
				this.lblMessage.text = msg;
				this.ShowBtnOK = showOK;
				break;
			case PopupType.LVL_REQUIRED:
				this.lblTitle.text = title;
				this.lblMessage.text = msg;
				this.ShowBtnOK = showOK;
				break;
		}
	}

	public void ShowPopupConfirmExit(PopupType popupType, bool fromPause)
	{
		this.PopupType = popupType;
		
		SetParent(this.gameObject);
		
		switch (popupType)
		{
			case PopupType.CONFIRM_EXIT:
				lblTitle.text = TITLE_EXIT;
				lblMessage.text = MSG_EXIT;
				// Kept for whichever button confirms the exit, which reads it through
				// ExitFromPause.
				ExitFromPause = fromPause;
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// SlotItems is replaced with an empty list first, so slots from an earlier opening are
	/// dropped. Unlike the other Show methods, buttons are rewired only inside the two handled
	/// cases.
	/// </summary>
	public void ShowPopupEquip(PopupType popupType)
	{
		this.PopupType = popupType;

		SlotItems = new List<PopupSlotItem>();

		switch (popupType)
		{
			case PopupType.EQUIP_PANEL_WEAPONS:
				lblTitle.text = TITLE_EQUIP_WEAP;

				// The chosen window is activated before PopulateCollection because that method
				// searches for slots without including inactive children.
				WeaponsWindow.SetActive(true);
				ItemWindow.SetActive(false);

				SetParent(this.gameObject);
				PopulateCollection(WeaponsWindow);
				break;
			case PopupType.EQUIP_PANEL_ITEMS:
				lblTitle.text = TITLE_EQUIP_ITEMS;

				WeaponsWindow.SetActive(false);
				ItemWindow.SetActive(true);

				SetParent(this.gameObject);
				PopulateCollection(ItemWindow);
				break;
		}


	}

	/// <summary>
	/// The level number fills MSG_LVL_REQ, which also refers to buying with gold instead.
	/// </summary>
	public void ShowPopupLvlRequired(PopupType popupType, int lvlReq)
	{
		this.PopupType = popupType;

		SetParent(this.gameObject);

		switch (popupType)
		{
			case PopupType.LVL_REQUIRED:
				lblTitle.text = TITLE_LVL_REQ;
				lblMessage.text = string.Format(MSG_LVL_REQ, lvlReq);
				break;
			default:
				break;
		}
	}

	public void ShowPopupLvlReached(PopupType popupType, int lvlReach, System.Collections.Generic.Queue<Reward> rewards)
	{
		this.PopupType = popupType;
		
		SetParent(this.gameObject);

		switch (popupType)
		{
			case PopupType.LVL_REACHED:
				lblTitle.text = string.Format(TITLE_LVL_REACHED, lvlReach);
				UIParticleEffect.GetComponent<ParticleSystem>().enableEmission = true;
				SoundManagerWrapper.PlaySound("LevelUp", 1);
				AddRewardItems(rewards);
			
				// Recenter is invoked by its name as a string, so renaming that method would
				// silently stop the reposition.
				Invoke("Recenter", 0.2f);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// SlotItems must already exist, which ShowPopupEquip ensures. The second weapon slot and the
	/// second and third boost slots are first locked or unlocked from UserInfo and emptied. An
	/// equipped item then unlocks and fills any slot. Other empty slots are shown unlocked, while
	/// the optional slots keep the lock state set earlier.
	/// </summary>
	public void PopulateCollection(GameObject parent)
	{
		BaseItem item = null;
		foreach (PopupSlotItem popSlotItem in parent.GetComponentsInChildren<PopupSlotItem>())
		{
			SlotItems.Add(popSlotItem);

			popSlotItem.SetParent(this);

			if (popSlotItem.SlotType == HUDSlot.WEAPON_SECOND) {
				if (UserInfo.IsSlotUnlocked(HUDSlot.WEAPON_SECOND)) {
					popSlotItem.SetLocked(false);
					popSlotItem.SetEmpty();
				} else {
					popSlotItem.SetLocked(true);
					popSlotItem.SetEmpty();
				}
			} else if (popSlotItem.SlotType == HUDSlot.BOOST_SECOND) {
				if (UserInfo.IsSlotUnlocked(HUDSlot.BOOST_SECOND)) {
					popSlotItem.SetLocked(false);
					popSlotItem.SetEmpty();
				} else {
					popSlotItem.SetLocked(true);
					popSlotItem.SetEmpty();
				}
			} else if (popSlotItem.SlotType == HUDSlot.BOOST_THIRD) {
				if (UserInfo.IsSlotUnlocked(HUDSlot.BOOST_THIRD)) {
					popSlotItem.SetLocked(false);
					popSlotItem.SetEmpty();
				} else {
					popSlotItem.SetLocked(true);
					popSlotItem.SetEmpty();
				}
			}

			item = null;
			// Find returns the first equipped item in this slot, or null if there is none.
			item = Singleton<MenuManager>.Instance.CurrentPlayer.Inventory.Find(el => (el.IsEquipped) && (el.EquipSlot == popSlotItem.SlotType));

			// A pickup equipped with OwnedAmount 0 or less is unequipped here, so opening the
			// panel also changes the player's equipment.
			if ((item is PickupInfo)
				&& ((item as PickupInfo).OwnedAmount <= 0))
			{
				Singleton<MenuManager>.Instance.CurrentPlayer.UnequipItem(item);
				item = null;
			}

			if (item != null)
			{
				popSlotItem.SetLocked(false);
				popSlotItem.SetSlot(item.Name, item.ID, item.Icon, item.SpriteSizeX, item.SpriteSizeY);
			}
			else
			{
				// Empty slot
				if ((popSlotItem.SlotType != HUDSlot.WEAPON_SECOND)
						&& (popSlotItem.SlotType != HUDSlot.BOOST_SECOND)
						&& (popSlotItem.SlotType != HUDSlot.BOOST_THIRD))
				{
					popSlotItem.SetLocked(false);
					popSlotItem.SetEmpty();
				}
			}
		}
	}

	private void Recenter()
	{
		scrollView.GetComponentInChildren<UIGrid>().Reposition();
	}

	/// <summary>
	/// Each pickup ID gets its own clone of the template, placed beside it. When the ID is found
	/// among the player's PickupInfo items, one unit is added to the owned count and the stats are
	/// saved for that item. When it is not found, the entry keeps whatever Init and the template
	/// show.
	/// </summary>
	private void AddRewardItemsFromPickupList(List<string> items)
	{
		BaseItem pickupInfo = null;

		foreach (string pi in items)
		{
			// add to UI reward holder
			GameObject obj = NGUITools.AddChild(baseItem.transform.parent.gameObject, baseItem);
			obj.SetActive(true);
			UIStoreItem clone = obj.AddComponent<UIStoreItem>();

			string name = null;
			string icon = null;
			SaveManager.SpriteSize spriteSize = new SaveManager.SpriteSize(0, 0);
			
			clone.Init(pi);

			pickupInfo = Singleton<MenuManager>.Instance.CurrentPlayer.Inventory.Find(el => (el is PickupInfo) && (el.ID == pi));

			if (pickupInfo != null) {
				name = pickupInfo.Name;
				icon = pickupInfo.Icon;
				spriteSize = new SaveManager.SpriteSize(pickupInfo.SpriteSizeX, pickupInfo.SpriteSizeY);

				clone.Lock();
				Singleton<MenuManager>.Instance.CurrentPlayer.UpdateItem(pickupInfo.ID, new ItemOperation(ItemOperationType.INCREMENT_PICKUP_OWNED, 1));
				clone.SetAmount(1);

				Singleton<MenuManager>.Instance.MainStore.SaveStats();
			}

			if (!string.IsNullOrEmpty(name)) {
				clone.SetItemName(name);
			}
			
			if (!string.IsNullOrEmpty(icon)) {
				clone.SetIcon(icon, spriteSize.X, spriteSize.Y);
			}
		}
	}

	/// <summary>
	/// Empties the caller's queue. Each reward shows one kind only, in the order cash, gold, XP,
	/// item list, single item. For example, a reward with 100 cash and 5 gold produces a single
	/// cash entry, and an item list paired with any cash is not shown.
	/// </summary>
	private void AddRewardItems(Queue<Reward> rewards)
	{
		Debug.Log("AddrewardItems count: " + rewards.Count);
		while (rewards.Count > 0)
		{
			Reward rew = rewards.Dequeue();

			GameObject obj = null;
			UIStoreItem clone = null;

			string name = null;
			string icon = null;
			SaveManager.SpriteSize spriteSize = new SaveManager.SpriteSize(0, 0);

			// A UI entry is created unless the item-list branch below is taken (a list and no cash,
			// gold or XP); list rewards create their own entries in AddRewardItemsFromPickupList.
			if ((rew.GetItems() == null) || (rew.GetItems().Count <= 0) || (rew.GetCash() != 0) || (rew.GetGold() != 0) || (rew.GetXP() != 0)) {
				// add to UI reward holder
				obj = NGUITools.AddChild(baseItem.transform.parent.gameObject, baseItem);
				obj.SetActive(true);
				clone = obj.AddComponent<UIStoreItem>();
			}

			// Reward entries use fixed names and icons with sprite sizes from SaveManager; XP uses
			// the default label colour.
			if (rew.GetCash() != 0)
			{
				clone.Init("cash");
				name = "cash".ToUpper();
				icon = "cash";
				spriteSize = SaveManager.SpriteSizes.CASH;

				clone.SetRewardLabel(rew.GetCash().ToString(), SaveManager.Colors.COLOR_CASH);
			}
			else if (rew.GetGold() != 0)
			{
				clone.Init("gold");
				name = "gold".ToUpper();
				icon = "gold_bar";
				spriteSize = SaveManager.SpriteSizes.GOLD;
				
				clone.SetRewardLabel(rew.GetGold().ToString(), SaveManager.Colors.COLOR_GOLD);
			}
			else if (rew.GetXP() != 0)
			{
				clone.Init("xp");
				icon = "star";
				name = "xp".ToUpper();
				spriteSize = SaveManager.SpriteSizes.XP;

				clone.SetRewardLabel(rew.GetXP().ToString());
			}
			else if ((rew.GetItems() != null) && (rew.GetItems().Count > 0))
			{
				AddRewardItemsFromPickupList(rew.GetItems());
			}
			else if (!string.IsNullOrEmpty(rew.GetItemID()))
			{
				clone.Init(rew.GetItemID());

				BaseItem item = Singleton<MenuManager>.Instance.CurrentPlayer.Inventory.Find(el => el.ID == rew.GetItemID());

				if (item != null)
				{
					name = item.Name;
					icon = item.Icon;
					spriteSize = new SaveManager.SpriteSize(item.SpriteSizeX, item.SpriteSizeY);

					clone.Unlock();
					Singleton<MenuManager>.Instance.CurrentPlayer.UpdateItem(item.ID, new ItemOperation(ItemOperationType.SET_RECENTLY_UNLOCKED, true));

					Singleton<MenuManager>.Instance.MainStore.SaveStats();
				}
			}

			if (!string.IsNullOrEmpty(name)) {
				clone.SetItemName(name);
			}
			
			if (!string.IsNullOrEmpty(icon)) {
				clone.SetIcon(icon, spriteSize.X, spriteSize.Y);
			}
		}
		
		// The template is hidden after cloning, so only the clones remain visible in the grid.
		baseItem.SetActive(false);
	}

	#endregion

	/// <summary>
	/// CONFIRM_RESET_SETTINGS is the only handled type; others only record PopupType and rewire the
	/// buttons.
	/// </summary>
	public void ShowPopupConfirm(PopupType popupType)
	{
		this.PopupType = popupType;

		SetParent(this.gameObject);

		switch (popupType)
		{
			case PopupType.CONFIRM_RESET_SETTINGS:
				lblTitle.text = PopupWindow.TITLE_CONF_RESET;
				lblMessage.text = PopupWindow.MSG_RESET_SETTINGS;
				break;
		}
	}

	public void ShowGameFailed()
	{
		// The label text is the default revive price followed by the word REVIVE.
		lblRevive.text = SaveManager.DefaultValues.REVIVE_PRICE.ToString() + " REVIVE";
	}

	public void ShowGamePaused()
	{

	}

	/// <summary>
	/// Each enable restarts the fade from its start; the TweenAlpha is looked up once and cached,
	/// so it must sit on this same GameObject.
	/// </summary>
	void OnEnable()
	{
		if (tweenAlpha == null)
		{
			tweenAlpha = GetComponent<TweenAlpha>();
		}
		
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
	}

	// Show reward popup
	public void ShowPopupFinished(string mission, Queue<IntCounter> list, bool failed)
	{
		if (!Singleton<UITutorialManager>.Instance.CheckFinished())
		{
			Singleton<UITutorialManager>.Instance.HidePanel();
		}

		Singleton<PlayerManager>.Instance.FPSPlayerObj.SetCrosshairActive(false);
		Singleton<GameManager>.Instance.HideMissionCompleted();

		QuestInfo quest = Singleton<GameManager>.Instance.CurrentQuest;
		Debug.Log("LOG EVENT: Mission number " + quest.GetQuestNumber());

		if (failed)
		{
			lblTitle.color = SaveManager.Colors.COLOR_RED_2;
			lblTitle.text = "MISSION FAILED";

			if (Singleton<AdsManager>.Instance.ShouldShowAd("game_fail_ad_start_unity", 5, false))
			{
				Singleton<AdsManager>.Instance.ShowUnityAd("game_fail_ad_start_unity");
			}

			AnalyticsManager.NewProgressionEventFail(
		        quest.MapName, quest.GetDifficulty().ToString(), quest.GetQuestNumber()
		    );
		}
		else
		{
			// The single & evaluates both saved flags, with the same result as &&; the rate prompt
			// is flagged only when the completed count is exactly 5, 10 or 15.
			if (!SaveManager.GetBool("was_rated", false) & !SaveManager.GetBool("no_thanks", false)) {
				if (Singleton<PlayerManager>.Instance.CurrentPlayer.MissionsCompleted == 5)
				{
					Debug.Log("5 missions completed, will show rate popup");
					AnalyticsManager.NewWarningEvent("RatePopupShow: 5 missions completed, will show rate popup");
					SaveManager.SetBool("show_popup_now", true);
				}
				if (Singleton<PlayerManager>.Instance.CurrentPlayer.MissionsCompleted == 10)
				{
					Debug.Log("10 missions completed, will show rate popup");
					AnalyticsManager.NewWarningEvent("RatePopupShow: 10 missions completed, will show rate popup");
					SaveManager.SetBool("show_popup_now", true);
				}
				if (Singleton<PlayerManager>.Instance.CurrentPlayer.MissionsCompleted == 15)
				{
					Debug.Log("15 missions completed, will show rate popup");
					AnalyticsManager.NewWarningEvent("RatePopupShow: 15 missions completed, will show rate popup");
					SaveManager.SetBool("show_popup_now", true);
				}
			}

			AnalyticsManager.NewProgressionEventComplete(
		        quest.MapName, quest.GetDifficulty().ToString(), quest.GetQuestNumber()
		    );
		}

		lblMission.text = mission;
		this.intQueue = list;

		lblMoneyFound.gameObject.SetActive(false);
		lblMissionReward.gameObject.SetActive(false);
		lblGoldReward.gameObject.SetActive(false);
		lblXpReward.gameObject.SetActive(false);
		lblZombies.gameObject.SetActive(false);
		btnComplete.gameObject.SetActive(false);

		beginCount = true;
	}

	/// <summary>
	/// NGUI sends OnClick to an object with a collider; the flag makes the next FixedUpdate tick
	/// jump to final values.
	/// </summary>
	void OnClick()
	{
		interruptCount = true;
		Debug.Log("POPUP WINDOW CLICK");
	}

	/// <summary>
	/// With skipCount false the label starts at "0" for counting up; with skipCount true it shows
	/// CountValue directly. In both cases the row becomes current and curCountValue is reset.
	/// </summary>
	private void SetNextLabel(IntCounter item, bool skipCount = false)
	{
		switch (item.ID)
		{
			case LBL_MONEYFOUND:
				if (!skipCount)
				{
					lblMoneyFound.text = "0";
				}
				else
				{
					lblMoneyFound.text = item.CountValue.ToString();
				}

				lblMoneyFound.gameObject.SetActive(true);
				currentLabelObj = lblMoneyFound;
				break;
			case LBL_MISSIONREWARD:
				if (!skipCount)
				{
					lblMissionReward.text = "0";
				}
				else
				{
					lblMissionReward.text = item.CountValue.ToString();
				}

				lblMissionReward.gameObject.SetActive(true);
				currentLabelObj = lblMissionReward;
				break;
			case LBL_GOLDREWARD:
				if (!skipCount)
				{
					lblGoldReward.text = "0";
				}
				else
				{
					lblGoldReward.text = item.CountValue.ToString();
				}

				lblGoldReward.gameObject.SetActive(true);
				currentLabelObj = lblGoldReward;
				break;
			case LBL_XPREWARD:
				if (!skipCount)
				{
					lblXpReward.text = "0";
				}
				else
				{
					lblXpReward.text = item.CountValue.ToString();
				}

				lblXpReward.gameObject.SetActive(true);
				currentLabelObj = lblXpReward;
				break;
			case LBL_ZOMBIES:
				if (!skipCount)
				{
					lblZombies.text = "0";
				}
				else
				{
					lblZombies.text = item.CountValue.ToString();
				}

				lblZombies.gameObject.SetActive(true);
				currentLabelObj = lblZombies;
				break;
		}

		curCountValue = 0;
		currentIntCounter = item;
	}

	private void AppearUIObject()
	{
		SoundManagerWrapper.PlaySound("ClickLarge", 1f);
		btnComplete.gameObject.SetActive(true);
	}

	/// <summary>
	/// Run through Invoke by name from FixedUpdate; it dequeues the next row and restarts the ticks
	/// that were paused.
	/// </summary>
	private void SetNextLbl()
	{
		SoundManagerWrapper.PlaySound("ClickLarge", 1f);
		SetNextLabel(intQueue.Dequeue());
		beginCount = true;
	}

	/// <summary>
	/// Counts in DivideBy steps per physics tick and adds the remainder on the last step. For
	/// example, CountValue 1250 with DivideBy 100 gives fin 1200 and left 50: after twelve ticks
	/// the value reaches 1200, and the same tick adds 50 to show 1250 and end the row. CountValue
	/// 30 with DivideBy 100 gives fin 0, so 30 shows on the first tick.
	/// </summary>
	void FixedUpdate()
	{
		if (beginCount)
		{
			if (!interruptCount)
			{
				if (currentIntCounter != null)
				{
					if (currentLabelObj != null)
					{
						int div = currentIntCounter.CountValue / currentIntCounter.DivideBy;
						int fin = div * currentIntCounter.DivideBy;

						int left = currentIntCounter.CountValue - fin;
						
						if (curCountValue < fin)
						{
							curCountValue += currentIntCounter.DivideBy;
						}
						
						if ((curCountValue == fin) && (left == 0))
						{
							currentIntCounter = null;// end of count to currentIntCounter value
						}
						
						if ((curCountValue == fin) && (left > 0))
						{
							curCountValue += left;
							currentIntCounter = null;// end of count to currentIntCounter value
						}
						
						currentLabelObj.text = curCountValue.ToString();
						SoundManagerWrapper.PlaySound("points_countSnd", 1f);
					}
					else
					{
						Debug.LogError("Label object is null!");
					}
				}
				else
				{
					// Ticks stop until SetNextLbl runs 0.2 s later, which gives the pause between
					// rows.
					if (intQueue.Count > 0)
					{
						beginCount = false;
						Invoke("SetNextLbl", 0.2f);
					}
					else
					{
						// count finished
						beginCount = false;

						AppearUIObject();

						Debug.Log("COUNT ALL FINISHED");
					}
				}
			}
			else
			{
				// interrupt count (if clicked on object)
				
				if (intQueue.Count > 0)
				{
					// Shows the row being counted and every remaining row at its final value in one
					// tick; the next tick hits the empty-queue branch and ends.
					if (currentIntCounter != null)
						SetNextLabel(currentIntCounter, true);
					// Each dequeued row becomes currentIntCounter in turn, so after the loop the
					// last row is the current one.
					while (intQueue.Count > 0)
					{
						SetNextLabel(intQueue.Dequeue(), true);
					}
				}
				else
				{
					// skip currentIntCounter count (remaining bit of the count)
					if (currentIntCounter != null)
					{
						SetNextLabel(currentIntCounter, true);
					}
					// Ends the tally; interruptCount stays set, and the complete button is shown
					// right away.
					beginCount = false;
					
					AppearUIObject();
				}
			}
		}
	}
}
