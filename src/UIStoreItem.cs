using UnityEngine;

/// <summary>
/// Shop tile that fills its own label and sprite references by child path on first use, so each
/// setter can be called before Start without any wiring in the inspector.
/// </summary>
public class UIStoreItem : MonoBehaviour
{
    public string ID
    {
        get;
        private set;
    }

    public UIStore Store
    {
        get;
        private set;
    }

    [SerializeField]
    private UISprite lockIcon;

    [SerializeField]
    private UISprite itemIcon;

    [SerializeField]
    private UILabel lblReqLVL;

    [SerializeField]
    private UILabel lblEquipped;

    [SerializeField]
    private UILabel lblUnlocked;

    [SerializeField]
    private UILabel lblItemName;

    [SerializeField]
    private UILabel lblAmount;

    [SerializeField]
    private UISprite sprRibbon;

    [SerializeField]
    private UILabel lblRibbon;

    /// <summary>
    /// These paths are relative to this tile's transform; renaming a child in the prefab silently
    /// leaves the matching field null.
    /// </summary>
    private const string LBL_REQ_LVL = "lock/lblRequiredLVL";
    private const string LBL_ITEM_NAME = "Sprite/lblItemName";
    private const string LBL_AMOUNT = "Sprite/lblAmount";
    private const string LBL_EQUIPPED = "Sprite/lblEquipped";
    private const string LBL_UNLOCKED = "Sprite/lblUnlocked";

    private const string SPR_RIBBON = "sprRibbon";
    private const string LBL_RIBBON = "sprRibbon/lblNew";
    private const string SPR_ICON = "icon";

    private UIDragScrollView drag;

    /// <summary>
    /// Safe to call repeatedly: each lookup only runs while its field is still null, so
    /// inspector-assigned references are never overwritten.
    /// </summary>
    private void InitLabels()
    {
        SetUILabel(LBL_REQ_LVL, ref lblReqLVL);
        SetUILabel(LBL_ITEM_NAME, ref lblItemName);
        SetUILabel(LBL_EQUIPPED, ref lblEquipped);
        SetUILabel(LBL_UNLOCKED, ref lblUnlocked);
        SetUILabel(LBL_RIBBON, ref lblRibbon);
        SetUILabel(LBL_AMOUNT, ref lblAmount);
        SetUISprite(SPR_RIBBON, ref sprRibbon);

        // The lock sprite is taken as the parent of the required-level label rather than looked up
        // by name, so the label must stay a direct child of that sprite.
        if (lblReqLVL != null)
        {
            lockIcon = lblReqLVL.transform.parent.GetComponent<UISprite>();
        }

        SetUISprite(SPR_ICON, ref itemIcon);

    }

    /// <summary>
    /// Sets the UI label.
    /// </summary>
    /// <param name="find">Find.</param>
    /// <param name="lblObj">Lbl object.</param>
    void SetUILabel(string find, ref UILabel lblObj)
    {
        // Leaves the field unchanged when the path is missing, so callers must tolerate a null
        // result.
        if (lblObj == null)
        {
            Transform t = null;
            t = this.transform.Find(find);

            if (t != null)
            {
                lblObj = t.GetComponent<UILabel>();
                t = null;
            }
        }
    }

    void SetUISprite(string find, ref UISprite sprObj)
    {
        if (sprObj == null)
        {
            Transform t = null;
            t = this.transform.Find(find);

            if (t != null)
            {
                sprObj = t.GetComponent<UISprite>();
                t = null;
            }
        }
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    /// <param name="storeObj">Store object.</param>
    /// <param name="id">Identifier.</param>
    public void Init(UIStore storeObj, string id)
    {
        this.Store = storeObj;
        ID = id;
    }

    /// <summary>
    /// Inits this instance without searching for references
    /// </summary>
    public void Init(string id)
    {
        ID = id;
    }

    /// <summary>
    /// Sets the ribbon.
    /// </summary>
    /// <param name="text">Text.</param>
    /// <param name="active">If set to <c>true</c> active.</param>
    public void SetRibbon(string text, bool active)
    {
        InitLabels();
        // Throws if the ribbon sprite or its label was neither assigned nor found at its path.
        sprRibbon.gameObject.SetActive(active);
        lblRibbon.text = text;
    }

    /// <summary>
    /// Sets the icon.
    /// </summary>
    /// <param name="spriteName">Sprite name.</param>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    public void SetIcon(string spriteName, int x, int y)
    {
        InitLabels();
        itemIcon.spriteName = spriteName;
        itemIcon.SetDimensions(x, y);
    }

    /// <summary>
    /// Sets the equipped.
    /// </summary>
    /// <param name="equipped">If set to <c>true</c> equipped.</param>
    public void SetEquipped(bool equipped)
    {
        InitLabels();
        if (equipped)
        {
            lblEquipped.gameObject.SetActive(true);
        }
        else
        {
            lblEquipped.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the name of the item.
    /// </summary>
    /// <param name="name">Name.</param>
    public void SetItemName(string name)
    {
        InitLabels();
        lblItemName.text = name;
    }

    void Start()
    {
        InitLabels();
        drag = GetComponent<UIDragScrollView>();

        // Both checks run because the operator is a non-short-circuit and; it is harmless here
        // since neither side has side effects.
        if (drag != null & this.Store != null)
        {
            // Removed first, so the tiles sharing this scroll view subscribe the store only once.
            drag.scrollView.onDragStarted -= Store.PlayMovingSound;
            drag.scrollView.onDragStarted += Store.PlayMovingSound;
        }
    }

    /// <summary>
    /// Lock this instance.
    /// </summary>
    /// <param name="lvlReq">Lvl req.</param>
    public void Lock(int lvlReq)
    {
        InitLabels();
        // A required level of zero or below hides the lock, e.g. Lock(0) shows no "REQ LVL" text.
        if (lvlReq > 0)
        {
            lockIcon.gameObject.SetActive(true);
            lblReqLVL.text = "REQ LVL: " + lvlReq.ToString();
        }
        else
        {
            lockIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Lock this instance.
    /// </summary>
    public void Lock()
    {
        InitLabels();
        lblUnlocked.gameObject.SetActive(false);

    }

    /// <summary>
    /// Sets the amount.
    /// </summary>
    /// <param name="amnt">Amnt.</param>
    public void SetAmount(int amnt)
    {
        InitLabels();
        // Only the amount and reward labels are null-checked, so tiles without them can still call
        // these setters.
        if (lblAmount != null)
        {
            lblAmount.text = "x" + amnt.ToString();
        }
    }

    /// <summary>
    /// Sets the reward label.
    /// </summary>
    /// <param name="s">S.</param>
    public void SetRewardLabel(string s)
    {
        InitLabels();
        if (lblUnlocked != null)
        {
            lblUnlocked.text = s;
        }
    }

    /// <summary>
    /// Sets the reward label.
    /// </summary>
    /// <param name="s">S.</param>
    public void SetRewardLabel(string s, Color32 color)
    {
        InitLabels();
        if (lblUnlocked != null)
        {
            lblUnlocked.text = s;
            lblUnlocked.color = color;
            // Assumes the item name label exists whenever the unlocked label does.
            lblItemName.color = color;
        }
    }

    /// <summary>
    /// Unlock this instance.
    /// </summary>
    public void Unlock()
    {
        InitLabels();
        // Tiles with no unlocked label show the unlock by hiding the lock icon instead.
        if (lblUnlocked == null)
        {
            lockIcon.gameObject.SetActive(false);
        }
        else
        {
            lblUnlocked.gameObject.SetActive(true);
            lblUnlocked.text = "UNLOCKED";
        }
    }

    void OnClick()
    {
        // Tiles created through Init(string) have no store, so a click is ignored and plays no
        // sound.
        if (Store != null)
        {
            Store.RefreshList();
            SoundManagerWrapper.PlaySound("ClickZiip",1f);
        }
    }
}
