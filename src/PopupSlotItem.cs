/*
 * Represents one equip slot in a popup. It shows either a locked child or an equip child with the
 * item's icon and name, and it moves the store's current item into the player's matching slot.
 * Init looks up the children by path and registers this slot as SlotParent on every PopupButton
 * below it. Each public setter calls Init first, so the setters work in any order. UpdateSlotItem,
 * reached from a PopupButton of type EQUIP_SLOT, checks that the item fits SlotType, notifies the
 * tutorial, changes the equipment, refreshes the display and has ParentPopup repopulate; SetParent
 * must be called before that.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupSlotItem : MonoBehaviour
{
    /// <summary>
    /// Paths are relative to this object's transform and are used by Init.
    /// </summary>
    private const string SPR_ICON = "EquipItem/btnEquipTap/sprIcon";
    private const string LBL_ITEMNAME = "EquipItem/btnEquipTap/lblItemName";

    public HUDSlot SlotType;

    [SerializeField]
    private GameObject lockedItemObj;
    [SerializeField]
    private GameObject equipItemObj;
    [SerializeField]
    private UISprite sprIcon;
    [SerializeField]
    private UILabel lblItemName;

    #region properties

    public bool IsLocked { get; private set; }
    public string CurrentItemID { get; private set; }
    public PopupWindow ParentPopup { get; private set; }

    #endregion

    #region methods

    // This method is a callback for any collider that triggers this object's OnClick event
	public void OnClick(GameObject sender)
	{
    }

    /// <summary>
    /// Locked shows the LockedSlot child and hides EquipItem; unlocked does the reverse.
    /// </summary>
    public void SetLocked(bool locked)
    {
        Init();
        if (lockedItemObj != null && equipItemObj != null)
        {
            if (locked)
            {
                lockedItemObj.SetActive(true);
                equipItemObj.SetActive(false);
            }
                
            else
            {
                lockedItemObj.SetActive(false);
                equipItemObj.SetActive(true);
            }
        }
        else
        {
            Debug.LogError("PopupSlotItem.SetLocked: items are null");
        }
    }

    /// <summary>
    /// x and y are passed to SetDimensions as the icon's width and height. CurrentItemID is updated
    /// only when both references were found.
    /// </summary>
    public void SetSlot(string itemName, string itemID, string spriteName, int x, int y)
    {
        Init();
        if (sprIcon != null && lblItemName != null)
        { 
            CurrentItemID = itemID;
            sprIcon.gameObject.SetActive(true);
            sprIcon.spriteName = spriteName;
            sprIcon.SetDimensions(x, y);
			lblItemName.text = itemName;
        }
		else
		{
			Debug.LogError("PopupSlotItem: Init error");
		}
    }
    /// <summary>
    /// Only the display is cleared: CurrentItemID keeps its previous value.
    /// </summary>
    public void SetEmpty()
    {
        Init();
		if (sprIcon != null && lblItemName != null)
		{
            sprIcon.gameObject.SetActive(false);
			lblItemName.text = "EMPTY";
		}
		else
		{
			Debug.LogError("PopupSlotItem: Init error");
		}
    }

    private bool SwapItems(ref PopupSlotItem otherSlot, HUDSlot swapSlot)
    {
        if (otherSlot != null && otherSlot.CurrentItemID == this.CurrentItemID)
        {
            string prevItemID = otherSlot.CurrentItemID;
            string currItemID = this.CurrentItemID;

            otherSlot.CurrentItemID = currItemID;
            this.CurrentItemID = prevItemID;

            Singleton<MenuManager>.Instance.CurrentPlayer.SetItemSlot(this.CurrentItemID, swapSlot);

            return true;
        }

        return false;
    }

    public void UpdateSlotItem()
    {
        Debug.Log("UpdateSlotItem: slot type " + SlotType.ToString());
        
        BaseItem item = Singleton<MenuManager>.Instance.MainStore.GetCurrentItem();

        BaseItem prev_item = Singleton<MenuManager>.Instance.CurrentPlayer.GetEquippedBySlot(SlotType);

        // Fit rules: melee weapons go only in MELEE_FIRST, and other weapons never go there.
        // Pickups never go in melee or weapon slots, non-boost pickups only in ITEM_PRIMARY or
        // ITEM_SECONDARY, and boosts only in BOOST_FIRST to BOOST_THIRD. A mismatch returns
        // silently with nothing changed. Items that are neither WeaponInfo nor PickupInfo skip
        // these checks.
        if (item is WeaponInfo && (item as WeaponInfo).IsMelee && SlotType != HUDSlot.MELEE_FIRST)
            return;
        if (item is WeaponInfo && !(item as WeaponInfo).IsMelee && SlotType == HUDSlot.MELEE_FIRST)
            return;
        if (item is PickupInfo && (SlotType == HUDSlot.MELEE_FIRST || SlotType == HUDSlot.WEAPON_FIRST || SlotType == HUDSlot.WEAPON_SECOND))
            return;
        if (item is PickupInfo && !(item as PickupInfo).IsBoost && 
                                  (SlotType != HUDSlot.ITEM_PRIMARY &&
                                   SlotType != HUDSlot.ITEM_SECONDARY))
            return;
        if (item is PickupInfo && (item as PickupInfo).IsBoost &&   
                                 (SlotType != HUDSlot.BOOST_FIRST &&
                                  SlotType != HUDSlot.BOOST_SECOND &&
                                  SlotType != HUDSlot.BOOST_THIRD))
            return;
        // During the store part of an unfinished tutorial, clicking the first weapon slot or the
        // secondary item slot sends the same tutorial action before equipping.
        if(SlotType == HUDSlot.WEAPON_FIRST && 
            !Singleton<UITutorialManager>.Instance.CheckFinished() &&
            Singleton<UITutorialManager>.Instance.CheckPartStore())
        {
            Singleton<UITutorialManager>.Instance.ReceiveAction(Tutorial.TutorialID.IN_MENU_CLICK_SLOT);
        }

        if(SlotType == HUDSlot.ITEM_SECONDARY && 
            !Singleton<UITutorialManager>.Instance.CheckFinished() &&
            Singleton<UITutorialManager>.Instance.CheckPartStore())
        {
            Singleton<UITutorialManager>.Instance.ReceiveAction(Tutorial.TutorialID.IN_MENU_CLICK_SLOT);
        }
       
        // The previous occupant of the slot is unequipped before the new item is equipped into
        // SlotType.
        if (prev_item != null)
        {
            Singleton<MenuManager>.Instance.CurrentPlayer.UnequipItem(prev_item);
            Singleton<MenuManager>.Instance.CurrentPlayer.EquipItem(item, SlotType);
        }
            
        else
            Singleton<MenuManager>.Instance.CurrentPlayer.EquipItem(item, SlotType);

        // The slot is read back from the player, so the display shows what was actually equipped.
        // If the slot is still empty, the display is left as it was.
        prev_item = Singleton<MenuManager>.Instance.CurrentPlayer.GetEquippedBySlot(SlotType);

        if (prev_item != null)
        {
            SetSlot(prev_item.Name, prev_item.ID, prev_item.Icon, prev_item.SpriteSizeX, prev_item.SpriteSizeY);
        }

        // Needs ParentPopup, which is set only by SetParent.
        ParentPopup.PopulateCollection(ParentPopup.gameObject);
		
     }

	/// <summary>
	/// Every call searches again and overwrites the serialized references, so the LockedSlot and
	/// EquipItem children and both constant paths must exist. Passing true includes inactive
	/// buttons, so buttons under a hidden child also get this slot as their parent.
	/// </summary>
	public void Init()
	{
        lockedItemObj = transform.Find("LockedSlot").gameObject;
        equipItemObj = transform.Find("EquipItem").gameObject;
        sprIcon = transform.Find(SPR_ICON).gameObject.GetComponent<UISprite>();
        lblItemName = transform.Find(LBL_ITEMNAME).gameObject.GetComponent<UILabel>();
        PopupButton[] buttons = base.gameObject.GetComponentsInChildren<PopupButton>(true);

        foreach (PopupButton b in buttons)
        {
            b.SetParentSlot(this);
        }
	}
	public void SetParent(PopupWindow parent)
	{
		this.ParentPopup = parent;
	}

    
    void Update()
    {
    }

    #endregion
}
