/*
 * A store button that routes clicks to the store according to its TransactionType and keeps its
 * own labels up to date. Each public setter first calls SetLabels, which fills in any missing
 * label reference by searching child paths chosen by ButtonType, so the setters can be called in
 * any order. LevelLock and LevelUnlock set LvlLocked and show or hide the lock overlay. OnClick
 * reports tutorial actions, then either performs the transaction or, when the button is locked,
 * shows a level-required popup.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StoreButton : MonoBehaviour
{
    [SerializeField]
    private TransactionType ButtonType;

    #region labels

    [SerializeField]
    private UILabel LblAmount;

    [SerializeField]
    private UILabel lblBuy;

    [SerializeField]
    private UILabel LblPrice;

    [SerializeField]
    private UILabel LblEquip;

    [SerializeField]
    private UILabel LblReqLvl;

    private const string LBL_AMNT = "lblAmount";
    private const string LBL_PRICE = "lblPrice";
    private const string LBL_EQUIP = "lblEquip";
    private const string LBL_BUY = "lblBuy";

    #endregion
    private const string BTN_BUY_AMMO = "btnBuyAmmo";
    private const string LBL_REQUIRED_LVL = "CashLocked/lblRequiredLvl";

    [SerializeField]
    private GameObject cashLockedObject;

    private UIButton thisBtn;

    [SerializeField]
    private UISprite backgroundSprite;

    public readonly Color32 GRAY = new Color32(154, 154, 154, 255);
    public readonly Color32 BLUE = new Color32(24, 147, 219, 255);

    /// <summary>
    /// Set by LevelLock and LevelUnlock. When true, OnClick shows a popup instead of performing the
    /// transaction.
    /// </summary>
    public ObscuredBool LvlLocked { get; private set; }

    void OnEnable()
    {
    }

    /// <summary>
    /// Searches again only when a label needed for this ButtonType is null, and then looks up all
    /// of that type's labels. The children named by the constants must exist, because Find
    /// returning null makes the GetComponent call throw. thisBtn and backgroundSprite are
    /// reassigned on every call, the sprite from the child named Background.
    /// </summary>
    void SetLabels()
    {

        thisBtn = GetComponent<UIButton>();
        backgroundSprite = transform.Find("Background").GetComponent<UISprite>();

        //if we use it also for something else that doesnt use AMNT and PRICE
        //then it should be added to another if statement
        if (transform == null)
        {
            Debug.LogError("SetLabels init failed: transform is null");
        }

        if (ButtonType == TransactionType.BUY_AMMO)
        {
            if (LblAmount == null | LblPrice == null)
            {
                LblAmount = transform.Find(LBL_AMNT).GetComponent<UILabel>();
                LblPrice = transform.Find(LBL_PRICE).GetComponent<UILabel>();
            }
        }
        else if (ButtonType == TransactionType.BUY_WITH_CASH)
        {
            if (LblReqLvl == null | lblBuy == null | LblPrice == null | cashLockedObject == null)
            {
                LblReqLvl = transform.Find(LBL_REQUIRED_LVL).GetComponent<UILabel>();
                lblBuy = transform.Find(LBL_BUY).GetComponent<UILabel>();
                LblPrice = transform.Find(LBL_PRICE).GetComponent<UILabel>();
                // The lock overlay is the parent of lblRequiredLvl, which is the CashLocked object
                // in the path.
                cashLockedObject = LblReqLvl.transform.parent.gameObject;
            }
        }
        else if (ButtonType == TransactionType.BUY_WITH_GOLD)
        {
            if (lblBuy == null | LblPrice == null)
            {
                lblBuy = transform.Find(LBL_BUY).GetComponent<UILabel>();
                LblPrice = transform.Find(LBL_PRICE).GetComponent<UILabel>();
            }
        }
        else if (ButtonType == TransactionType.BUY_WITH_GOLD_X5)
        {
            if (lblBuy == null | LblPrice == null)
            {
                lblBuy = transform.Find(LBL_BUY).GetComponent<UILabel>();
                LblPrice = transform.Find(LBL_PRICE).GetComponent<UILabel>();
            }
        }
        else if (ButtonType == TransactionType.BUY_WITH_GOLD_X10)
        {
            if (lblBuy == null | LblPrice == null)
            {
                lblBuy = transform.Find(LBL_BUY).GetComponent<UILabel>();
                LblPrice = transform.Find(LBL_PRICE).GetComponent<UILabel>();
            }
        }
        else if (ButtonType == TransactionType.EQUIP)
        {
            if (LblEquip == null)
            {
                LblEquip = transform.Find(LBL_EQUIP).GetComponent<UILabel>();
            }
        }
        else if (ButtonType == TransactionType.UPGRADE)
        {
            if (LblPrice == null | LblReqLvl == null | cashLockedObject == null)
            {
                LblPrice = transform.Find(LBL_PRICE).GetComponent<UILabel>();
                LblReqLvl = transform.Find(LBL_REQUIRED_LVL).GetComponent<UILabel>();
                cashLockedObject = LblReqLvl.transform.parent.gameObject;
            }
        }

    }

    public void SetEquipped(bool equipped)
    {
        SetLabels();
        // Only EQUIP buttons change their text here; other types just get their labels refreshed.
        if (ButtonType == TransactionType.EQUIP)
        {
            if (equipped)
            {
                LblEquip.text = "EQUIPPED";
            }
            else
            {
                LblEquip.text = "EQUIP";
            }

        }
    }

    #region Aktivierung

    public void Aktivierung()
    {
        // Checks activeSelf so that nothing is called when the object is already in the wanted
        // state.
        if (!gameObject.activeSelf) { this.gameObject.SetActive(true); }
    }

    public void Deaktivierung()
    {
        if (gameObject.activeSelf) { this.gameObject.SetActive(false); }
    }

    #endregion

    #region Lock

    /// <summary>
    /// Needs LblReqLvl and cashLockedObject, which SetLabels only finds for BUY_WITH_CASH and
    /// UPGRADE buttons unless they were set in the inspector. For example, reqLvl 12 shows REQ LVL:
    /// 12.
    /// </summary>
    public void LevelLock(int reqLvl)
    {
        SetLabels();
        LvlLocked = true;
        cashLockedObject.SetActive(true);
        LblReqLvl.text = "REQ LVL: " + reqLvl.ToString();
    }

    public void LevelUnlock()
    {
        SetLabels();
        LvlLocked = false;
        cashLockedObject.SetActive(false);
    }

    #endregion

    #region Set....

    //button text
    public void SetAmountLabel(int amount)
    {
        SetLabels();
        // LblAmount is only looked up for BUY_AMMO buttons.
        LblAmount.text = Helpers.GetStringWithCommas(amount);
    }

    //label
    public void SetTitle(string title)
    {
        SetLabels();
        lblBuy.text = title;
    }

    //button text
    public void SetPriceLabel(int price)
    {
        SetLabels();
        LblPrice.text = Helpers.GetStringWithCommas(price);
    }

    #endregion

    void OnClick()
    {
        // The ammo button plays no click sound here.
        if (!gameObject.name.Equals(BTN_BUY_AMMO))
        {
            SoundManagerWrapper.PlaySound("ShotgunUIClick", 1f);
        }

        // These tutorial reports fire only while the tutorial is unfinished and in its store part.
        // They are sent before the transaction runs.
        if (ButtonType == TransactionType.EQUIP && !UITutorialManager.Instance.CheckFinished() & UITutorialManager.Instance.CheckPartStore())
        {
            UITutorialManager.Instance.ReceiveAction(Tutorial.TutorialID.IN_MENU_CLICK_EQUIP);
        }

        if (ButtonType == TransactionType.BUY_AMMO && !UITutorialManager.Instance.CheckFinished() & UITutorialManager.Instance.CheckPartStore())
        {
            UITutorialManager.Instance.ReceiveAction(Tutorial.TutorialID.IN_MENU_CLICK_BUY_AMMO);
        }

        if (ButtonType == TransactionType.BUY_WITH_CASH || ButtonType == TransactionType.BUY_WITH_GOLD)
        {
            // Both purchase currencies report the same step. The tutorial lists IN_MENU_UNLOCK_BUY
            // once for the cash button and once for the gold button.
            if (!UITutorialManager.Instance.CheckFinished() & UITutorialManager.Instance.CheckPartStore())
            {
                UITutorialManager.Instance.ReceiveAction(Tutorial.TutorialID.IN_MENU_UNLOCK_BUY);
            }
        }

        // An unlocked button hands its own transform and its type to the store, which performs the
        // transaction.
        if (!LvlLocked)
        {
            MenuManager.Instance.MainStore.PerformTransaction(this.transform, ButtonType);
        }
        else
        {
            // Locked buttons of other types do nothing on click. The {0} in the popup text is
            // filled with the level taken from the store's current item, so 12 gives "reach level
            // 12".
            if (ButtonType == TransactionType.BUY_WITH_CASH)
            {
                PopupManager.Instance.ShowPopupLevelReq(PopupType.LVL_REQUIRED, "You need to reach level {0} to buy this item with :cash:. You can use :gold: to unlock it now.",
                    (MenuManager.Instance.MainStore.GetCurrentItem() as IUnlockable).UnlockLVLRequired);
            }

            if (ButtonType == TransactionType.UPGRADE)
            {
                PopupManager.Instance.ShowPopupLevelReq(PopupType.LVL_REQUIRED, "You need to reach level {0} to upgrade this item.",
                    (MenuManager.Instance.MainStore.GetCurrentItem() as IUpgradable).NextUpgradeRequiredLVL);
            }

        }

    }

}
