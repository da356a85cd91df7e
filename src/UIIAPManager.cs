/*
 * Runs the store panel for gold and cash packs and special offers, from building the item list to
 * showing the purchase result. Show builds the item list once from template objects, and Filter
 * then places the items of one coin type under the grid and hides the rest. A purchase goes
 * through InitPurchase, an internet check on UIIAPInitalizer, BeginPurchase and the store request,
 * and ends in FinishPurchase or in InitPopup with a failure result. lastIAPItem and lastOffer hold
 * the pending purchase across these calls, and each result notice clears them. InitPopup arms a
 * countdown in Update, which closes the wait popup and then shows the matching notice after a
 * further delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIIAPManager : MonoBehaviour
{
    [SerializeField] private UILabel lblNotEnough = null;
    [SerializeField] private UIPanel scrlPanel = null;
    [SerializeField] private GameObject baseGold = null;
    [SerializeField] private GameObject baseCash = null;
    [SerializeField] private GameObject childPanel = null;

    /// <summary>
    /// Fade tween on childPanel, fetched by Init the first time it is needed.
    /// </summary>
    private TweenAlpha alpha = null;

    [SerializeField] private TweenAlpha alphaScrollView = null;

    /// <summary>
    /// Stays null until the first Show call, and that null state is what makes Show build the items
    /// only once.
    /// </summary>
    private List<UIIAPItem> scrollViewItems = null;

    [SerializeField] private UIGrid grid = null;
    [SerializeField] private UIScrollView scrl = null;

    /// <summary>
    /// Start replaces the serialized value with the first UITabManager found under this object.
    /// </summary>
    [SerializeField] private UITabManager tabMan = null;

    /// <summary>
    /// Pending pack purchase: set by InitPurchase and cleared by ResetItems after every result
    /// notice.
    /// </summary>
    private IAP.IAPItem lastIAPItem = null;
    public IAP.IAPItem LastIAPItem { get { return lastIAPItem; } }

    /// <summary>
    /// If both pending fields are set, BeginPurchase buys the offer's ID, because it reads the
    /// offer last.
    /// </summary>
    private IAP.SpecialOffer lastOffer = null;
    public IAP.SpecialOffer LastOffer { get { return lastOffer; } }

    [SerializeField] private GameObject waitPopup = null;

    [SerializeField] private GameObject btnCancelWaitPopup = null;

    /// <summary>
    /// Shown inside the generic failure notice; this class sets it only for the biller-not-ready
    /// case, and other code can set it through the public setter.
    /// </summary>
    public string LastError { get; set; }

    /// <summary>
    /// beginWait and time form the countdown that InitPopup starts and Update advances.
    /// </summary>
    private bool beginWait = false;

    private float time = 0;

    private readonly float DELAY = 0.5f;

    /// <summary>
    /// Seconds of unscaled time before the wait popup closes; together with pDelay, the notice
    /// appears about 1.3 seconds after InitPopup.
    /// </summary>
    private float popupDelay = 1f;

    private float pDelay = 0.3f;

	public bool IsPurchasing { get; private set; }

    /// <summary>
    /// Seconds before the cancel button appears on the wait popup.
    /// </summary>
    private float waitButtonDelay = 20f;

    /// <summary>
    /// Result chosen by InitPopup or CancelWaitPopup and read by ShowPopupDelayed.
    /// </summary>
    private UIIAPManager.IAPResultPopup currentPopup;

    private UICamera rootCam;

/// <summary>
/// Starts store initialization if there is no store controller yet, hides the scroll panel, and
/// registers this manager with MenuManager only in the MainMenu scene.
/// </summary>
private void Start()
{
	if (UIIAPInitalizer.storeController == null)
	{
		UIIAPInitalizer.instance.InitializePurchasing();
	}
	// Passing true includes inactive children; indexing [0] requires at least one UITabManager
	// below this object.
	this.tabMan = base.GetComponentsInChildren<UITabManager>(true)[0];
	this.scrlPanel.alpha = 0f;
	if (SceneManager.GetActiveScene().name == "MainMenu")
	{
		Singleton<MenuManager>.Instance.UIIapManager = this;
	}
	if (this.rootCam == null)
	{
		this.rootCam = UnityEngine.Object.FindObjectOfType<UICamera>();
	}
}

/// <summary>
/// Resetting time to zero means that a second call before the countdown ends replaces the pending
/// result and waits the full popupDelay again.
/// </summary>
public void InitPopup(UIIAPManager.IAPResultPopup popup)
{
	this.currentPopup = popup;
	this.time = 0f;
	this.beginWait = true;
}

private void Update()
{
	if (this.beginWait)
	{
		// Unscaled time keeps the countdown running even when Time.timeScale is 0.
		this.time += Time.unscaledDeltaTime;
		if (this.time >= this.popupDelay)
		{
			this.beginWait = false;
			this.HideWaitPopup();
			this.SetEndPurchasing();
			base.StartCoroutine(this.ShowPopupDelayed());
		}
	}
}

private IEnumerator ShowPopupDelayed()
{
	yield return new WaitForSeconds(this.pDelay);
	switch (this.currentPopup)
	{
	// ShowPurchaseSuccess for a pack calls ResetItems, which also clears lastOffer, so the offer
	// branch runs only when no pack was pending.
	case UIIAPManager.IAPResultPopup.SUCCESS:
		if (this.lastIAPItem != null)
		{
			this.ShowPurchaseSuccess(this.lastIAPItem.CoinTypeAdded, (int)this.lastIAPItem.AmountAdded);
		}
		if (this.lastOffer != null)
		{
			this.ShowPurchaseSuccess(this.lastOffer);
		}
		break;
	case UIIAPManager.IAPResultPopup.FAILED:
		this.ShowPurchaseFailed();
		break;
	// Same notice as FAILED; its message shows LastError, which BeginPurchase sets to
	// "BILLER_NOT_READY".
	case UIIAPManager.IAPResultPopup.BILLER_NOT_READY:
		this.ShowPurchaseFailed();
		break;
	case UIIAPManager.IAPResultPopup.VERIFY_FAILED:
		this.ShowPurchaseFailedVerify();
		break;
	case UIIAPManager.IAPResultPopup.NO_INTERNET_CONNECTION:
		this.ShowPurchaseFailedConnection();
		break;
	case UIIAPManager.IAPResultPopup.CANCELLED:
		this.ShowPurchaseCancelled();
		break;
	case UIIAPManager.IAPResultPopup.DEFERRED:
		this.ShowPurchaseDeferred();
		break;
	}
	yield break;
}

/// <summary>
/// Rewinding first makes the fade replay on every refresh instead of staying finished.
/// </summary>
private void PlayTween()
{
	this.alphaScrollView.ResetToBeginning();
	this.alphaScrollView.PlayForward();
}

/// <summary>
/// The 0.3 second wait lets Filter's reparenting take effect, so Reposition lays out only the items
/// now under the grid.
/// </summary>
private IEnumerator RefreshScrollView()
{
	yield return new WaitForSeconds(0.3f);
	this.grid.Reposition();
	this.PlayTween();
	yield break;
}

/// <summary>
/// Returns false in every case.
/// </summary>
public bool ShouldShowOffer()
{
	SaveManager.GetString("last_special_offer", null);
	return false;
}

/// <summary>
/// Each item is cloned from the gold or cash template under that template's parent, so the
/// templates must still be parented when this runs.
/// </summary>
private void AddItems(List<IAP.IAPItem> items)
{
	foreach (IAP.IAPItem iAPItem in items)
	{
		GameObject itemObject = null;
		if (iAPItem.CoinTypeAdded == CoinType.GOLD)
		{
			itemObject = NGUITools.AddChild(this.baseGold.transform.parent.gameObject, this.baseGold);
		}
		if (iAPItem.CoinTypeAdded == CoinType.CASH)
		{
			itemObject = NGUITools.AddChild(this.baseCash.transform.parent.gameObject, this.baseCash);
		}
		itemObject.SetActive(true);
		UIIAPItem uiItem = itemObject.GetComponent<UIIAPItem>();
		uiItem.SetParent(this);
		uiItem.Init();
		uiItem.SetItem(iAPItem);
		// Each clone is named after its item and kept in scrollViewItems for later Filter calls.
		itemObject.name = iAPItem.Name;
		this.scrollViewItems.Add(uiItem);
	}
}

/// <summary>
/// The store overlay is cleared only in MainMenu and only when no equip popup is showing.
/// </summary>
public void Close()
{
	if (SceneManager.GetActiveScene().name == "MainMenu" && !Singleton<PopupManager>.Instance.IsEquipPopupActive())
	{
		Singleton<MenuManager>.Instance.MainStore.SetOverlay(false);
	}
	SoundManagerWrapper.PlaySound("Back", 1f);
	this.childPanel.SetActive(false);
}

private void Init()
{
	if (this.alpha == null)
	{
		this.alpha = this.childPanel.GetComponent<TweenAlpha>();
	}
	// Show calls Init before it activates childPanel, so the fade plays only when the store opens,
	// not when an open store is filtered again.
	if (!this.childPanel.activeSelf)
	{
		this.alpha.ResetToBeginning();
		this.alpha.PlayForward();
	}
	// Falls back to the first grid and scroll view found under this object, including inactive
	// ones.
	if (this.grid == null)
	{
		this.grid = base.GetComponentsInChildren<UIGrid>(true)[0];
		this.scrl = base.GetComponentsInChildren<UIScrollView>(true)[0];
	}
}

/// <summary>
/// Shows or hides the label; its text and colour change only for CASH or GOLD, and any other coin
/// type leaves them as they were.
/// </summary>
private void ShowNotEnough(CoinType coin, bool active)
{
	this.lblNotEnough.gameObject.SetActive(active);
	if (coin == CoinType.CASH)
	{
		this.lblNotEnough.text = "YOU NEED MORE CASH";
		this.lblNotEnough.color = SaveManager.Colors.COLOR_CASH;
		return;
	}
	if (coin == CoinType.GOLD)
	{
		this.lblNotEnough.color = SaveManager.Colors.COLOR_GOLD;
		this.lblNotEnough.text = "YOU NEED MORE GOLD";
	}
}

/// <summary>
/// Runs Filter after 0.4 seconds.
/// </summary>
private IEnumerator CoroutineFilter(CoinType type)
{
	yield return new WaitForSeconds(0.4f);
	this.Filter(type);
	yield break;
}

/// <summary>
/// Matching items go under the grid and are activated; the others are detached and deactivated so
/// the grid leaves them out of its layout.
/// </summary>
private void Filter(CoinType coin)
{
	this.scrlPanel.alpha = 0f;
	foreach (UIIAPItem uiiapitem in this.scrollViewItems)
	{
		if (uiiapitem.IAPItem.CoinTypeAdded == coin)
		{
			uiiapitem.transform.parent = this.grid.transform;
			uiiapitem.gameObject.SetActive(true);
		}
		else
		{
			uiiapitem.transform.parent = null;
			uiiapitem.gameObject.SetActive(false);
		}
	}
	// The label text and the highlighted tab follow the coin type only when a tab manager was
	// found.
	if (this.tabMan != null)
	{
		if (coin == CoinType.CASH)
		{
			this.lblNotEnough.text = "YOU NEED MORE CASH";
			this.lblNotEnough.color = SaveManager.Colors.COLOR_CASH;
			this.tabMan.ActivateWithoutExecute("btnTabCashStore");
		}
		else if (coin == CoinType.GOLD)
		{
			this.lblNotEnough.color = SaveManager.Colors.COLOR_GOLD;
			this.lblNotEnough.text = "YOU NEED MORE GOLD";
			this.tabMan.ActivateWithoutExecute("btnTabGoldStore");
		}
	}
	base.StartCoroutine(this.RefreshScrollView());
}

/// <summary>
/// Opens the store on the given coin type and optionally shows the "need more" label.
/// </summary>
public void Show(CoinType coin, bool showNotEnough)
{
	this.Init();
	this.childPanel.SetActive(true);
	this.ShowNotEnough(coin, showNotEnough);
	if (SceneManager.GetActiveScene().name == "MainMenu")
	{
		Singleton<MenuManager>.Instance.MainStore.SetOverlay(true);
	}
	// First call: clones the gold items, then the cash items, filters them, and only after that
	// detaches and hides the templates, because AddItems clones under the templates' parents.
	if (this.scrollViewItems == null)
	{
		this.scrollViewItems = new List<UIIAPItem>();
		this.AddItems(IAP.IAPManager.GoldItems);
		this.AddItems(IAP.IAPManager.CashItems);
		this.Filter(coin);
		this.baseGold.transform.parent = null;
		this.baseCash.transform.parent = null;
		this.baseGold.SetActive(false);
		this.baseCash.SetActive(false);
	}
	else
	{
		this.Filter(coin);
	}
}

/// <summary>
/// Stores the pack, shows the wait popup and starts the internet check on UIIAPInitalizer.
/// </summary>
public void InitPurchase(IAP.IAPItem iapItem)
{
	this.lastIAPItem = iapItem;
	this.ShowWaitPopup();
	base.StartCoroutine(UIIAPInitalizer.instance.CheckInternet());
}

/// <summary>
/// Setting an offer while a pack is still pending makes BeginPurchase buy the offer.
/// </summary>
public void InitPurchase(IAP.SpecialOffer offer)
{
	this.lastOffer = offer;
	this.ShowWaitPopup();
	base.StartCoroutine(UIIAPInitalizer.instance.CheckInternet());
}

/// <summary>
/// Uses the check's result: with a connection and an initialized store it requests the purchase;
/// otherwise it clears the pending purchase and starts a failure countdown.
/// </summary>
public void BeginPurchase(bool hasInternet)
{
	Debug.Log("BeginPurchase: has internet is " + hasInternet);
	if (hasInternet)
	{
		if (UIIAPInitalizer.instance.IsInitialized())
		{
			string text = null;
			if (this.lastIAPItem != null)
			{
				text = this.lastIAPItem.ID;
			}
			if (this.lastOffer != null)
			{
				text = this.lastOffer.ID;
			}
			// If there is no pending ID, the no-connection notice is shown.
			if (!string.IsNullOrEmpty(text))
			{
				// IsPurchasing stays true until SetEndPurchasing runs from Update's countdown or
				// from CancelWaitPopup.
				this.IsPurchasing = true;
				UIIAPInitalizer.storeController.InitiatePurchase(text);
			}
			else
			{
				this.InitPopup(UIIAPManager.IAPResultPopup.NO_INTERNET_CONNECTION);
			}
		}
		else
		{
			// Initialization starts again so that a later attempt may succeed, while this attempt
			// ends with the biller-not-ready notice.
			UIIAPInitalizer.instance.InitializePurchasing();
			this.ResetItems();
			this.LastError = UIIAPManager.IAPResultPopup.BILLER_NOT_READY.ToString();
			this.InitPopup(UIIAPManager.IAPResultPopup.BILLER_NOT_READY);
		}
	}
	else
	{
		this.ResetItems();
		this.InitPopup(UIIAPManager.IAPResultPopup.NO_INTERNET_CONNECTION);
	}
}

private void ResetItems()
{
	this.lastIAPItem = null;
	this.lastOffer = null;
}

/// <summary>
/// Returns "No errors" when LastError is null or empty.
/// </summary>
private string GetLastError()
{
	if (!string.IsNullOrEmpty(this.LastError))
	{
		return this.LastError;
	}
	return "No errors";
}

/// <summary>
/// Shows the cancel button only after waitButtonDelay, 20 seconds, has passed.
/// </summary>
private IEnumerator EnableCancelWaitPopupButton()
{
	yield return new WaitForSeconds(this.waitButtonDelay);
	this.btnCancelWaitPopup.SetActive(true);
	yield break;
}

/// <summary>
/// Sets the pending result to CANCELLED and stops the countdown, then takes the same steps Update
/// takes when the countdown ends.
/// </summary>
public void CancelWaitPopup()
{
	this.currentPopup = UIIAPManager.IAPResultPopup.CANCELLED;
	this.beginWait = false;
	this.HideWaitPopup();
	this.SetEndPurchasing();
	base.StartCoroutine(this.ShowPopupDelayed());
}

public void ShowPurchaseSuccess(CoinType type, int amount)
{
	Singleton<PopupManager>.Instance.ShowPopupNotice(PopupType.NOTICE, string.Format("Transaction successful. \n {0} {1} has been added to your balance.", Helpers.GetTagByCoin(type), Helpers.GetAmountColored(type, amount)), "NOTICE", true);
	this.ResetItems();
}

/// <summary>
/// Shows no notice for an offer; it only clears the pending purchase.
/// </summary>
public void ShowPurchaseSuccess(IAP.SpecialOffer offer)
{
	this.ResetItems();
}

public void ShowPurchaseCancelled()
{
	Singleton<PopupManager>.Instance.ShowPopupNotice(PopupType.NOTICE, "Transaction cancelled by user.", "NOTICE", true);
	this.ResetItems();
}

public void ShowPurchaseFailed()
{
    string message = string.Format("Transaction failed! Error message: {0}", this.GetLastError());
    Singleton<PopupManager>.Instance.ShowPopupNotice(PopupType.NOTICE, message, "NOTICE", true);
    this.ResetItems();
}

public void ShowPurchaseFailedVerify()
{
    Singleton<PopupManager>.Instance.ShowPopupNotice(
        PopupType.NOTICE,
        "Transaction failed! Couldn't verify your purchase.",
        "NOTICE",
        true
    );

    this.ResetItems();
}

public void ShowPurchaseFailedConnection()
{
    string message = "Transaction failed! Please ensure that you have an active internet connection.";
    Singleton<PopupManager>.Instance.ShowPopupNotice(PopupType.NOTICE, message, "NOTICE", true);
    ResetItems();
}

public void ShowPurchaseDeferred()
{
    string message = "Transaction is awaiting approval - Ask To Buy is enabled on this phone. You will receive a notification when your purchase is approved.";
    Singleton<PopupManager>.Instance.ShowPopupNotice(PopupType.NOTICE, message, "NOTICE", true);
    ResetItems();
}

public void HideWaitPopup()
{
	if (this.waitPopup.activeSelf)
	{
		this.waitPopup.SetActive(false);
	}
}

/// <summary>
/// Each call hides the cancel button again and starts a coroutine that shows it after
/// waitButtonDelay.
/// </summary>
public void ShowWaitPopup()
{
	if (!this.waitPopup.activeSelf)
	{
		this.waitPopup.SetActive(true);
	}
	this.btnCancelWaitPopup.SetActive(false);
	base.StartCoroutine(this.EnableCancelWaitPopupButton());
}

private void HidePopup()
{
	Singleton<PopupManager>.Instance.HideNotice();
}

/// <summary>
/// Grants what was bought, records the transaction with AnalyticsManager, and starts the success
/// countdown; the offer path takes precedence over the pack path.
/// </summary>
public void FinishPurchase(string receipt)
{
	if (this.lastOffer != null)
	{
		AnalyticsManager.NewTransaction(this.lastOffer.ID, this.lastOffer.USDPrice, "OFFER", "USD", receipt);
		UserInfo player = Singleton<MenuManager>.Instance.CurrentPlayer;
		player.AddCoinToInstance(CoinType.GOLD, this.lastOffer.Gold);
		player.AddCoinToInstance(CoinType.CASH, this.lastOffer.Cash);
		// Unlocks the inventory entry whose ID equals the offer's Weapon.
		player.Inventory.Find(el => el.ID == this.lastOffer.Weapon).IsLocked = false;
		// Covers five item entries: each Key names an item and each Value is added to its owned
		// pickups.
		foreach (var item in new[] { this.lastOffer.TopItem, this.lastOffer.BottomItem, this.lastOffer.BottomItem2, this.lastOffer.BottomItem3, this.lastOffer.BottomItem4 })
		{
			player.UpdateItem(item.Key, new ItemOperation(ItemOperationType.INCREMENT_PICKUP_OWNED, item.Value));
		}
		Singleton<MenuManager>.Instance.RefreshStats();
		Singleton<MenuManager>.Instance.SaveStats();
		this.InitPopup(UIIAPManager.IAPResultPopup.SUCCESS);
		return;
	}
	AnalyticsManager.NewTransaction(this.lastIAPItem.ID, this.lastIAPItem.USDPrice, this.lastIAPItem.CoinTypeAdded.ToString(), "USD");
	AnalyticsManager.NewTransaction(this.lastIAPItem.ID, this.lastIAPItem.USDPrice, this.lastIAPItem.CoinTypeAdded.ToString(), "USD", receipt);
	// Outside the main menu, the coins go to PlayerManager's player, which is written to disk; in
	// the main menu, MenuManager's player is updated, refreshed and saved.
	if (SceneManager.GetActiveScene().name != "MainMenu")
	{
		Singleton<PlayerManager>.Instance.CurrentPlayer.AddCoinToInstance(this.lastIAPItem.CoinTypeAdded, this.lastIAPItem.AmountAdded);
		Singleton<PlayerManager>.Instance.CurrentPlayer.SaveInstanceToDisk(false);
	}
	else
	{
		Singleton<MenuManager>.Instance.CurrentPlayer.AddCoinToInstance(this.lastIAPItem.CoinTypeAdded, this.lastIAPItem.AmountAdded);
		Singleton<MenuManager>.Instance.RefreshStats();
		Singleton<MenuManager>.Instance.SaveStats();
	}
	this.InitPopup(UIIAPManager.IAPResultPopup.SUCCESS);
}

private void SetEndPurchasing()
{
	this.IsPurchasing = false;
}

/// <summary>
/// Result kinds handled by ShowPopupDelayed; BILLER_NOT_READY uses the same notice as FAILED.
/// </summary>
public enum IAPResultPopup
{
	SUCCESS,
	FAILED,
	DEFERRED,
	CANCELLED,
	VERIFY_FAILED,
	NO_INTERNET_CONNECTION,
	BILLER_NOT_READY
}
}
