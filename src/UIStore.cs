/*
 * Runs the in-menu store screen. FillScrollView clones one template row per inventory weapon and
 * pickup into an NGUI grid, and the row that UICenterOnChild has centered is the current item.
 * Update calls RefreshList every frame. Once the first recenter has finished and FreezeUpdate is
 * false, RefreshList rewrites the labels, the buttons and either the 3D weapon model or the large
 * icon for that item. ShowView filters the grid to weapons, pickups or boosts and recenters on a
 * fixed default row. PerformTransaction takes button presses: it checks the player's balance and
 * either charges at once or opens a confirm popup. CompleteUnlock, CompleteUpgrade and
 * CompleteSlotUnlock apply those deferred changes and deduct the coins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIStore : UIBaseStore
{

    /// <summary>
    /// Cached in OnEnable. Its centeredObject decides which store row is current, and its
    /// onFinished event is what sets recenterCompleted.
    /// </summary>
    private UICenterOnChild centerChild;
    /// <summary>
    /// Reposition lays out only the rows parented under this grid, so the view filters show or hide
    /// rows by reparenting them.
    /// </summary>
    private UIGrid grid;
    /// <summary>
    /// Cached in OnEnable. Its alpha is set to zero on enable and on every view change.
    /// </summary>
    private UIPanel panel;

    [SerializeField]
    private UIWidget buttons;

    private TweenAlpha parentTween;
    [SerializeField]
    private TweenAlpha tweenButtons;
    [SerializeField]
    private TweenAlpha tweenGrid;

    public UITabManager Tabs;

    public StoreButton btnEquip;
    public StoreButton btnUpgrade;
    public StoreButton btnBuyWithCash;
    public StoreButton btnBuyWithGold;
    public StoreButton btnBuyWithGoldX5;
    public StoreButton btnBuyWithGoldX10;
    public StoreButton btnBuyAmmo;

    public StoreLabel lblWeapon;
    public StoreLabel lblRank;
    public StoreLabel lblAmmo;
    public StoreLabel lblDamage;
    public StoreLabel lblDamageUpg;
    public StoreLabel lblDesc;
    public StoreLabel lblOwned;
    [SerializeField]
    private UISprite sprDamage;

    [SerializeField]
    private GameObject cntStats;

    [SerializeField]
    private UISprite weaponIconBig;

    public GameObject BaseItem;

    public bool FreezeUpdate = false;

    [SerializeField]
    private ParticleSystem UpgradeParticle;

    /// <summary>
    /// Gate for RefreshList. It is cleared in OnEnable and in each ShowView, and RecenterCompleted
    /// sets it once UICenterOnChild reports a finished centering. Per-frame refreshing therefore
    /// waits until some row has actually been centered.
    /// </summary>
    private bool recenterCompleted = false;

    /// <summary>
    /// One UIStoreItem per inventory weapon and pickup, built a single time by FillScrollView. Null
    /// means the list has not been built yet; OnEnable and ResetList test this to decide whether to
    /// build it.
    /// </summary>
    private List<UIStoreItem> scrollViewItems;

    [SerializeField]
    private GameObject WeaponAnchor;
    [SerializeField]
    private Transform Rotate;

    [SerializeField]
    private UITabManager tabs;

    /// <summary>
    /// Models under WeaponAnchor whose GameObject names are matched against item IDs. If it is left
    /// empty in the inspector, InitWeaponModels fills it on first use.
    /// </summary>
    [SerializeField]
    private List<Transform> weaponObjects;

    /// <summary>
    /// These three item names are matched against row GameObject names, which AddItem sets to
    /// item.Name. ShowView centers on them by default for the pickups, boosts and weapons views.
    /// </summary>
    private const string FIRST_PICKUPS = "Frag Grenade";
    private const string FIRST_BOOST = "Faster Reload";
    private const string FIRST_WEAPON = "Baretta 92";

    /// <summary>
    /// Stays NULL until a view is shown. OnEnable resets it so that ShowView's same-view early exit
    /// never skips the first view after the store is re-enabled.
    /// </summary>
    private StoreView currentView = StoreView.NULL;
    public StoreView CurrentView { get { return currentView; } }

    /// <summary>
    /// While true, ShowWeaponModel keeps the matching model hidden, but it still records that model
    /// as currentWeaponModel.
    /// </summary>
    private bool hasOverlay = false;

    /// <summary>
    /// Turns emission on, doubles the playback speed and restarts the upgrade particle system.
    /// CompleteUpgrade calls it after a successful upgrade.
    /// </summary>
    public void EmitUpgradeParticle()
    {
        UpgradeParticle.enableEmission = true;
        UpgradeParticle.playbackSpeed = 2f;
        UpgradeParticle.Play();
    }

    /// <summary>
    /// The model most recently matched by ShowWeaponModel, so that HideCurrentWeaponModel can hide
    /// just that one.
    /// </summary>
    GameObject currentWeaponModel;

    /// <summary>
    /// Lazily fills weaponObjects, but only when the list is null or empty, so a list set in the
    /// inspector is used as is. Both ShowWeaponModel and HideAllWeaponModels call it first, so
    /// either may be the first to trigger the fill.
    /// </summary>
    void InitWeaponModels()
    {
        if (weaponObjects == null)
        {
            weaponObjects = new List<Transform>();
        }
        if (weaponObjects.Count <= 0)
        {
            // Passing true includes inactive children. A transform qualifies when its parent's
            // name equals the anchor's name, which is a name comparison rather than a reference
            // check. The Rotate transform is excluded by name.
            foreach (var t in WeaponAnchor.GetComponentsInChildren<Transform>(true))
            {
                if (t.parent != null)
                {
                    if (t.parent.name.Equals(WeaponAnchor.name) && t.name != Rotate.name)
                    {
                        weaponObjects.Add(t); 
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds the row whose ID equals id and centers on it through the coroutine, so the fade tweens
    /// start 0.4 s after centering begins.
    /// </summary>
    public void CenterOnObject(string id)
    {
        var t = scrollViewItems.Find(it => it.ID == id).transform;
        Debug.Log("CenterOnObject string gameobject name: " + t.name);
        StartCoroutine(CoroutineCenterOnObject(t));
    }

    /// <summary>
    /// The immediate variant: centering and the replayed fade tweens start in the same frame.
    /// </summary>
    public void CenterOnObject(Transform t)
    {
        centerChild.CenterOn(t);
        StartTween();
    }

    /// <summary>
    /// Centering starts at once, and the fades replay 0.4 s later. ShowView uses this path after
    /// its own delay.
    /// </summary>
    private IEnumerator CoroutineCenterOnObject(Transform t)
    {
        centerChild.CenterOn(t);
        yield return new WaitForSeconds(0.4f);
        StartTween();
    }

    /// <summary>
    /// Compares each model name with the item ID after trimming both and lowercasing, so " Rifle"
    /// matches "rifle ". Every non-matching model is deactivated. A match is shown only when there
    /// is no overlay, and it gets a RotateWeapon component the first time it is shown.
    /// </summary>
    private void ShowWeaponModel(string id)
    {
        InitWeaponModels();
        foreach (var v in weaponObjects)
        {
            if (!v.name.ToLower().Trim().Equals(id.Trim().ToLower()))
            {
                v.gameObject.SetActive(false);
            }
            else
            {
                currentWeaponModel = v.gameObject;
                if (hasOverlay)
                {
                    v.gameObject.SetActive(false);
                }
                else
                {
                    v.gameObject.SetActive(true);
                    if (v.GetComponent<RotateWeapon>() == null)
                    {
                        v.gameObject.AddComponent<RotateWeapon>();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unity's object truth test is false for an unassigned or destroyed GameObject, so this does
    /// nothing before any model has been matched.
    /// </summary>
    public void HideCurrentWeaponModel()
    {
        if(currentWeaponModel)
        {
            currentWeaponModel.SetActive(false);
        }
    }

    public void SetOverlay(bool active)
    {
        hasOverlay = active;
    }

    /// <summary>
    /// Deactivates every collected model. OnEnable and OnDisable call it, and RefreshList calls it
    /// whenever a non-weapon item is centered.
    /// </summary>
    public void HideAllWeaponModels()
    {
        InitWeaponModels();
        foreach (var v in weaponObjects)
        {
            v.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clones the BaseItem template under the template's own parent and attaches a fresh
    /// UIStoreItem keyed by item.ID. The clone's GameObject is named after item.Name, which
    /// ShowView relies on to find its default rows. The row is appended to scrollViewItems, so rows
    /// keep the order in which they were added.
    /// </summary>
    private void AddItem(GameObject newItem, BaseItem item)
    {
        newItem = NGUITools.AddChild(this.BaseItem.transform.parent.gameObject, this.BaseItem.gameObject);
        newItem.SetActive(true);
        UIStoreItem invItem = newItem.AddComponent<UIStoreItem>();
        invItem.Init(this,item.ID);
        invItem.SetItemName(item.Name);

        if(item.IsRecentlyUnlocked)
        {
            invItem.SetRibbon("NEW", true);
        }

        invItem.SetIcon(item.Icon, item.SpriteSizeX, item.SpriteSizeY);
        invItem.SetEquipped(item.IsEquipped);
        newItem.name = item.Name;
        scrollViewItems.Add(invItem);
    }

    /// <summary>
    /// Coroutine that switches the grid to one category. It returns at once if that view is already
    /// current. Otherwise it hides the panel, filters rows, repositions the grid, waits 0.5 s and
    /// then centers through CoroutineCenterOnObject. The fades therefore begin about 0.9 s after
    /// the call.
    /// </summary>
    public IEnumerator ShowView(StoreView view)
    {
        if (currentView == view) { yield break; }

        // Clearing the gate stops RefreshList until the new centering finishes. Zero alpha hides
        // the panel and buttons until StartTween plays their fades.
        recenterCompleted = false;
        panel.alpha = 0f;
        buttons.alpha = 0f;
        currentView = view;

        Transform center = null;


        // Any view other than the three listed, including NULL, leaves center null, so the method
        // logs an error and stops after the next check.
        switch (view)
        {
            case StoreView.WEAPONS:
                center = scrollViewItems.Find(el => el.name == FIRST_WEAPON).transform;
                ShowWeaponsOnly();
                break;
            case StoreView.ITEMS:
                center = scrollViewItems.Find(el => el.name == FIRST_PICKUPS).transform;
                ShowPickupsOnly(false);
                break;
            case StoreView.BOOSTS:
                center = scrollViewItems.Find(el => el.name == FIRST_BOOST).transform;
                ShowPickupsOnly(true);
                break;
        }

        if (center == null) { Debug.LogError("CenterOnDefault: Center transform is null!"); yield break; }

        // Must run after the filter reparents rows, so the layout contains only the rows of the
        // chosen category before centering is attempted.
        grid.Reposition();
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(CoroutineCenterOnObject(center));
    }

    /// <summary>
    /// Shows only rows whose ID belongs to a WeaponInfo in the current inventory. All other rows
    /// are detached from the grid and deactivated.
    /// </summary>
    private void ShowWeaponsOnly()
    {
        var inventory = Singleton<MenuManager>.Instance.CurrentPlayer.Inventory;
        var weapons = inventory.FindAll(el => el as WeaponInfo != null);
        
        foreach (var item in scrollViewItems)
        {
            // Rows with an empty or null ID are left untouched by the filter.
            if (!string.IsNullOrEmpty(item.ID))
            {
                var weap = weapons.Find(ix => ix.ID == item.ID) as WeaponInfo;
                if (weap != null)
                {
                    item.transform.parent = grid.transform;
                    item.gameObject.SetActive(true);
                }
                else
                {
                    // Detaching the row takes it out of the grid's children, so Reposition no
                    // longer places it.
                    item.transform.parent = null;
                    item.gameObject.SetActive(false);
                }   
            }
        }
    }

    /// <summary>
    /// Same filtering as ShowWeaponsOnly, but for pickups. With boosts true only IsBoost pickups
    /// stay visible; with false only the non-boost ones stay.
    /// </summary>
    private void ShowPickupsOnly(bool boosts)
    {
        var inventory = Singleton<MenuManager>.Instance.CurrentPlayer.Inventory;
        var pickups = inventory.FindAll(el => el as PickupInfo != null);

        foreach (var item in scrollViewItems)
        {
            if (!string.IsNullOrEmpty(item.ID))
            {
                var pickup = pickups.Find(ix => ((ix as PickupInfo).ID == item.ID) && ((ix as PickupInfo).IsBoost == boosts)) as PickupInfo;
                if (pickup != null)
                {
                    item.transform.parent = grid.transform;
                    item.gameObject.SetActive(true);
                }
                else
                {
                    item.transform.parent = null;
                    item.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Builds the rows once from the current player's inventory, weapons first and pickups after.
    /// If the inventory is null it only logs an error, and scrollViewItems stays null.
    /// </summary>
    private void FillScrollView()
    {
        if (Singleton<MenuManager>.Instance.CurrentPlayer.Inventory != null)
        {
            GameObject newItem = null;
            scrollViewItems = new List<UIStoreItem>();
            List<BaseItem> inventory = Singleton<MenuManager>.Instance.CurrentPlayer.Inventory;

            var weapons = inventory.FindAll(el => el as WeaponInfo != null);
            var pickups = inventory.FindAll(el => el as PickupInfo != null);

            // OrderBy is a stable ascending sort. Gold unlock prices of 500, 0 and 200 give rows
            // in the order 0, 200, 500, and equal prices keep their inventory order.
            var orderedByPriceWeapons = weapons.OrderBy(it => (it as WeaponInfo).UnlockPriceGold);
            foreach (BaseItem item in orderedByPriceWeapons)
            {
                AddItem(newItem, item);           
            }

            var orderedByPricePickups = pickups.OrderBy(it => (it as PickupInfo).PriceGold);
            foreach (BaseItem item in orderedByPricePickups)
            {
                AddItem(newItem, item);
            }

            // The template is detached and deactivated only after every clone has been made,
            // because AddItem copies it. This also keeps it out of the grid layout.
            this.BaseItem.transform.parent = null;
            this.BaseItem.SetActive(false);

            // Repositions the grid and subscribes RecenterCompleted, then tells the tab manager to
            // activate the store.
            RecenterScrollList();
            tabs.ActivateStore();
        }
        else
        {
            Debug.LogError("FillScrollView: inventory is null!");
        }
    }

    private void RefreshScrollView()
    {
        grid.Reposition();
    }

    /// <summary>
    /// Each call adds RecenterCompleted to onFinished again. FillScrollView is its only caller
    /// here, and it runs while scrollViewItems is null.
    /// </summary>
    private void RecenterScrollList()
    {
        grid.Reposition();
        centerChild.onFinished += RecenterCompleted;
    }

    /// <summary>
    /// Sets the gate that lets RefreshList run. It is hooked to UICenterOnChild.onFinished.
    /// </summary>
    public void RecenterCompleted()
    {
        recenterCompleted = true;
    }

    /// <summary>
    /// Resets both fade tweens before playing them, so every recenter replays the grid and button
    /// fades from the start.
    /// </summary>
    private void StartTween()
    {
        tweenGrid.ResetToBeginning();
        tweenGrid.PlayForward();
        tweenButtons.ResetToBeginning();
        tweenButtons.PlayForward();
    }

    /// <summary>
    /// Refreshes the menu stats and builds the rows if they do not exist yet. Rows that already
    /// exist are not rebuilt.
    /// </summary>
    public void ResetList()
    {
        Singleton<MenuManager>.Instance.RefreshStats();
        if (scrollViewItems == null)
        {
            FillScrollView();
        }
    }

    void OnDisable()
    {
        HideAllWeaponModels();
    }

    void Start()
    {
    }

    /// <summary>
    /// Runs on every activation: hides models, clears the overlay, replays the parent fade and
    /// hides the panel until a view is shown.
    /// </summary>
    void OnEnable()
    {
        //hide weapons - some overlapping may cause
        HideAllWeaponModels();
        SetOverlay(false);
        #region NGUI
        // The TweenAlpha on the parent transform is looked up once and reused. If the parent has
        // none, the following calls throw.
        if (parentTween == null)
        {
            parentTween = this.transform.parent.GetComponent<TweenAlpha>();
        }

        parentTween.ResetToBeginning();
        parentTween.PlayForward();
        recenterCompleted = false;

        // The components are cached lazily here rather than in Start, so they exist before
        // FillScrollView and RefreshList need them.
        if (centerChild == null)
        {
            centerChild = GetComponentInChildren<UICenterOnChild>();
        }
        if (grid == null)
        {
            grid = GetComponentInChildren<UIGrid>();
        }
        if (panel == null)
        {
            panel = GetComponent<UIPanel>();
        }
        #endregion
        panel.alpha = 0f;
        buttons.alpha = 0f;

        // Forgets the previous view so the next ShowView call, even for the same category, runs
        // fully.
        currentView = StoreView.NULL;

        if (scrollViewItems == null)
        {
            FillScrollView();
        }
        else
        {
            tabs.ActivateStore();
        }
    }

    /// <summary>
    /// Returns the first UISprite named "lock" among go and its descendants, inactive ones
    /// included, or null if there is none.
    /// </summary>
    UISprite FindLockIcon(GameObject go)
    {
        UISprite[] sprites = go.GetComponentsInChildren<UISprite>(true);
        foreach (UISprite s in sprites)
        {
            if (s.gameObject.name == "lock")
            {
                return s;
            }
        }
        return null;
    }

    /// <summary>
    /// RefreshList does its own gating, so this per-frame call does nothing until a recenter has
    /// completed and FreezeUpdate is false.
    /// </summary>
    void Update()
    {
        RefreshList();
    }

    public void PlayMovingSound()
    {
        SoundManagerWrapper.PlaySound("ClickZiip", 1.0f);
    }

    /// <summary>
    /// Only acts while the tutorial is unfinished and in its store part. When the centered item's
    /// name equals one of two specific names, it reports the matching scroll action to the tutorial
    /// manager. A null name matches neither.
    /// </summary>
    private void CheckTutorial(string id)
    {
        if (!Singleton<UITutorialManager>.Instance.CheckFinished() && Singleton<UITutorialManager>.Instance.CheckPartStore())
        {
            if (id == "AS VAL")
            {
                Singleton<UITutorialManager>.Instance.ReceiveAction(Tutorial.TutorialID.IN_MENU_SCROLL_TO_WEAPON);
            }
            if (id == FIRST_PICKUPS) // grenades
            {
                Singleton<UITutorialManager>.Instance.ReceiveAction(Tutorial.TutorialID.IN_MENU_SCROLL_TO_GRENADE);
            }
        }
    }

    /// <summary>
    /// Rebuilds the detail panel for the centered row. It looks the row's ID up in the inventory,
    /// then sets shared labels, the lock and unlock buttons, and finally runs a per-type block for
    /// weapons or pickups. Later steps can override button states set earlier, so the order of
    /// these blocks decides the final state.
    /// </summary>
    public void RefreshList()
    {
        if (!recenterCompleted) { return; }
        if (FreezeUpdate) { return; }

        UIStoreItem currentItem = GetCurrentStoreItem();

        if (currentItem != null)
        { 
            IUpgradable upgradable = null;
            BaseItem item = Singleton<MenuManager>.Instance.CurrentPlayer.Inventory.Find(it => it.ID == currentItem.ID);
            // The item name, or null when the ID has no inventory match, is passed before the null
            // check so the tutorial hook runs every time.
            CheckTutorial(item != null ? item.Name : null);
            if (item != null)
            {
                // The recently-unlocked flag is cleared in the player data the first time the item
                // is centered, and the row's NEW ribbon is removed.
                if (item.IsRecentlyUnlocked)
                {
                    Singleton<MenuManager>.Instance.CurrentPlayer.UpdateItem(item.ID, new ItemOperation(ItemOperationType.SET_RECENTLY_UNLOCKED, false));
                    currentItem.SetRibbon("NEW", false);
                }

                // This is an exact type comparison, so an instance of a subclass of PickupInfo
                // would not get the owned count.
                if (item.GetType() == typeof(PickupInfo))
                {
                    lblOwned.SetLabelText("x"+(item as PickupInfo).OwnedAmount);
                }

                lblWeapon.SetLabelText(item.Name);
                
                // Weapons use the 3D model and hide the large icon. Every other item hides all
                // models and shows its icon at twice the sprite size: a 64×48 sprite is drawn at
                // 128×96.
                if (item is WeaponInfo)
                {
                    weaponIconBig.gameObject.SetActive(false);
                    ShowWeaponModel(item.ID); 
                }
                else
                {
                    HideAllWeaponModels();
                    weaponIconBig.gameObject.SetActive(true);
                    weaponIconBig.spriteName = item.Icon;
                    weaponIconBig.SetDimensions(item.SpriteSizeX*2, item.SpriteSizeY*2);
                }

                if (!string.IsNullOrEmpty(item.Description))
                {
                    lblDesc.SetLabelText(item.Description);
                }
                else
                {
                    lblDesc.SetLabelText(string.Empty);
                }
                currentItem.SetItemName(item.Name);
                upgradable = item as IUpgradable;

                // Locked items expose only the unlock buttons, driven by the IUnlockable prices
                // and level requirement. Equip, upgrade and ammo are turned off, and the ammo and
                // rank labels show dashes.
                if (item.IsLocked)
                {
                    IUnlockable unlockable = item as IUnlockable;
                    if (unlockable != null)
                    {
                        // A gold unlock price of zero or less calls Deaktivierung on the gold
                        // button instead of offering an unlock.
                        if (unlockable.UnlockPriceGold > 0)
                        {
                            btnBuyWithGold.Aktivierung();
                            btnBuyWithGold.SetTitle("UNLOCK NOW");
                            btnBuyWithGold.SetPriceLabel(unlockable.UnlockPriceGold);
                        }
                        else
                        {
                            btnBuyWithGold.Deaktivierung();
                        }
                        // A cash unlock needs both a positive price and a positive level
                        // requirement. The button and row are first level-locked and then unlocked
                        // again if the player's LVL meets the requirement. For example, a
                        // requirement of 5 at LVL 5 unlocks them, and at LVL 4 they stay locked.
                        if (unlockable.UnlockPriceCash > 0 && unlockable.UnlockLVLRequired > 0)
                        {
                            btnBuyWithCash.Aktivierung();
                            btnBuyWithCash.LevelLock(unlockable.UnlockLVLRequired);
                            currentItem.Lock(unlockable.UnlockLVLRequired);
                            btnBuyWithCash.SetPriceLabel(unlockable.UnlockPriceCash);
                            if (Singleton<MenuManager>.Instance.CurrentPlayer.LVL >= unlockable.UnlockLVLRequired)
                            {
                                btnBuyWithCash.LevelUnlock();
                                currentItem.Unlock();
                                btnBuyWithCash.Aktivierung();
                            }
                        }
                        else
                        {
                            btnBuyWithCash.Deaktivierung();
                        }
                    }
                    else
                    {
                        Debug.LogError("IUnlockable is null but item is locked! Item ID: " + item.ID);
                    }
                    btnEquip.Deaktivierung();
                    btnUpgrade.Deaktivierung();
                    btnBuyAmmo.Deaktivierung();
                    lblAmmo.SetLabelText("AMMO:  -");
                    lblRank.SetLabelText(" UPGRADE RANK:  -");
                }
                else
                {
                    // Unlocked items get equip and ammo and reflect the equipped flag on both the
                    // button and the row. The per-type blocks below may turn ammo off again.
                    btnEquip.Aktivierung();
                    btnEquip.SetEquipped(item.IsEquipped);
                    currentItem.SetEquipped(item.IsEquipped);
                    btnBuyAmmo.Aktivierung();
                    currentItem.Unlock();
                    if (upgradable != null)
                    {
                        if (upgradable.IsUpgradable)
                        {
                            // The two checks are complementary: at or above the required level the
                            // upgrade button is level-unlocked, and below it the button is
                            // level-locked with the required level.
                            if (Singleton<MenuManager>.Instance.CurrentPlayer.LVL >= upgradable.NextUpgradeRequiredLVL)
                            {
                                btnUpgrade.LevelUnlock();
                                btnUpgrade.Aktivierung();
                            }
                            if (upgradable.NextUpgradeRequiredLVL > Singleton<MenuManager>.Instance.CurrentPlayer.LVL)
                            {
                                btnUpgrade.LevelLock(upgradable.NextUpgradeRequiredLVL);
                            }
                        }
                        else
                        {
                            btnUpgrade.Deaktivierung();
                        }
                    }
                }
                
                // This is also an exact type check. A weapon shares the locked or unlocked block
                // above, and then this block adds power, ammo and upgrade details.
                if (item.GetType() == typeof(WeaponInfo))
                {
                    cntStats.SetActive(false);
                    btnBuyWithGoldX5.Deaktivierung();
                    btnBuyWithGoldX10.Deaktivierung();
                    var weaponInfo = item as WeaponInfo;

                    lblDamage.Aktivierung();
                    lblDamage.SetLabelText("POWER: " + weaponInfo.Damage.ToString());
                    lblOwned.Deaktivierung();

                    if (!weaponInfo.IsLocked)
                    {
                        btnBuyWithCash.Deaktivierung();
                        btnBuyWithGold.Deaktivierung();

                        // Melee weapons call Deaktivierung on the ammo label and ammo purchase,
                        // and ranged weapons show the ammo price. The Ammo check that follows
                        // decides the final state of the ammo label in both cases.
                        if (weaponInfo.IsMelee)
                        {
                            lblAmmo.Deaktivierung();
                            btnBuyAmmo.Deaktivierung();
                        }
                        else
                        {
                            btnBuyAmmo.Aktivierung();
                            lblAmmo.Aktivierung();
                            btnBuyAmmo.SetPriceLabel(weaponInfo.AmmoBuyPrice);
                        }
                        if (weaponInfo.Ammo > 0)
                        {
                            lblAmmo.Aktivierung();
                            lblAmmo.SetLabelText("AMMO: " + weaponInfo.Ammo.ToString());
                        }
                        else
                        {
                            lblAmmo.Deaktivierung();
                        }
                        if (upgradable != null && upgradable.IsUpgradable)
                        {
                            // Below the maximum rank the upgrade button shows the rank as
                            // current/max, the power gain and the price for the current rank. At
                            // the maximum the button and gain label are turned off.
                            if (!CheckMaxLevelReached(upgradable))
                            {
                                lblRank.SetLabelText(" UPGRADE RANK: " + upgradable.CurrentUpgradeRank + "/" + upgradable.MaxUpgradeRank);
                                // The gain comes from GetUpgradeValueIncrease. With Damage 40 and
                                // UpgradeMultiplier 1.25 the label reads " +(10)".
                                lblDamageUpg.SetLabelText(" +(" + GetUpgradeValueIncrease((item as WeaponInfo), upgradable).ToString() + ")");
                                btnUpgrade.Aktivierung();
                                btnUpgrade.SetPriceLabel(GetUpgradePrice(upgradable));
                            }
                            else
                            {
                                //max upgrade reached
                                lblRank.SetLabelText(" MAX LEVEL REACHED");
                                btnUpgrade.Deaktivierung();
                                lblDamageUpg.Deaktivierung();
                            }
                        }
                        else
                        {
                            lblRank.Deaktivierung();
                            btnUpgrade.Deaktivierung();
                            lblDamageUpg.Deaktivierung();
                        }
                    }
                    else
                    {
                        // For a locked weapon only the gain label is turned off. The ammo and rank
                        // labels keep the dashes set in the locked block.
                        lblDamageUpg.Deaktivierung();
                    }
                }
                else if (item.GetType() == typeof(PickupInfo))
                {
                    // Pickups share one layout. Bulk buy buttons appear only for repeat purchases,
                    // upgrades only for non-boost items, and buy buttons only for prices above
                    // zero.
                    PickupInfo pickup = item as PickupInfo;
                    btnBuyWithGold.SetTitle("BUY NOW");
                    lblDamageUpg.Deaktivierung();
                    
                    if (!pickup.IsOneTimePurchase)
                    {
                        btnBuyWithGoldX5.Aktivierung();
                        btnBuyWithGoldX10.Aktivierung();
                        btnBuyWithGoldX5.SetTitle("BUY  x5");
                        btnBuyWithGoldX10.SetTitle("BUY  x10");
                        btnBuyWithGoldX5.SetPriceLabel(pickup.PriceGoldX5);
                        btnBuyWithGoldX10.SetPriceLabel(pickup.PriceGoldX10);
                    }
                    else
                    {
                        btnBuyWithGoldX5.Deaktivierung();
                        btnBuyWithGoldX10.Deaktivierung();
                    }
                    cntStats.SetActive(false);
                    if (pickup.IsBoost)
                    {
                        sprDamage.gameObject.SetActive(false);
                    }
                    else
                    {
                        sprDamage.gameObject.SetActive(true);
                    }
                    // Health pickups show restored HP and other non-boost pickups show power.
                    // Boosts hide the damage sprite and leave lblDamage's text unchanged.
                    if (pickup.Type == PickupType.HEALTH)
                    {
                        lblDamage.SetLabelText("RESTORED HP: " + pickup.Value.ToString());
                    }
                    else if(!pickup.IsBoost)
                    {
                        lblDamage.SetLabelText("POWER: " + pickup.Value.ToString());
                    }
                    else
                    {
                        sprDamage.gameObject.SetActive(false);
                    }
                    if (upgradable != null && upgradable.IsUpgradable && !pickup.IsBoost)
                    {
                        if (!CheckMaxLevelReached(upgradable))
                        {
                            lblRank.SetLabelText(" UPGRADE RANK: " + upgradable.CurrentUpgradeRank + "/" + upgradable.MaxUpgradeRank);
                            btnUpgrade.Aktivierung();
                            btnUpgrade.SetPriceLabel(GetUpgradePrice(upgradable));
                        }
                        else
                        {
                            //max upgrade reached
                            lblRank.SetLabelText(" MAX LEVEL REACHED");
                            btnUpgrade.Deaktivierung();
                        }
                    }
                    else
                    {
                        lblRank.Deaktivierung();
                        btnUpgrade.Deaktivierung();
                    }
                    btnBuyAmmo.Deaktivierung();
                    lblAmmo.Deaktivierung();
                    if (pickup.PriceCash > 0)
                    {
                        btnBuyWithCash.Aktivierung();
                        btnBuyWithCash.LevelUnlock();
                        btnBuyWithCash.SetPriceLabel(pickup.PriceCash);
                    }
                    else
                    {
                        btnBuyWithCash.Deaktivierung();
                    }
                    if (pickup.PriceGold > 0) {
                        btnBuyWithGold.Aktivierung();
                        btnBuyWithGold.SetPriceLabel(pickup.PriceGold);
                    }
                    else{
                        btnBuyWithGold.Deaktivierung();
                    }
                    // Equip is offered only when at least one unit is owned.
                    if (pickup.OwnedAmount > 0) {
                        btnEquip.Aktivierung();
                    }
                    else
                    {
                        btnEquip.Deaktivierung();
                    }
                    // This runs last so it overrides the price checks above: a one-time purchase
                    // that is already owned cannot be bought again with gold or cash.
                    if (pickup.IsOneTimePurchase && pickup.OwnedAmount > 0)
                    {
                        btnBuyWithGold.Deaktivierung();
                        btnBuyWithCash.Deaktivierung();
                    }
                }
            }
            else
            {
                Debug.LogError("RefreshList: invItem is null");
            }
        }
        else
        {
            Debug.Log("RefreshList: inventory count " + Singleton<MenuManager>.Instance.CurrentPlayer.Inventory.Count);
        }
    }

    /// <summary>
    /// Dispatches a store button press on the centered item. Stats are refreshed first, so balance
    /// checks see current values. Locked items route both buy buttons to UnlockItem. Unlocked items
    /// buy through BuyItem, ammo and equip act directly, and upgrades open a confirmation popup
    /// after the price check.
    /// </summary>
    public void PerformTransaction(Transform transf, TransactionType sender)
    {
        Singleton<MenuManager>.Instance.RefreshStats();
        UIStoreItem item = GetCurrentStoreItem();
        BaseItem saveItem = GetCurrentItem();

        if (item != null)
        {
            if (saveItem != null)
            {
                switch (sender)
                {
                    case TransactionType.BUY_WITH_CASH:
                        if (GetCurrentItem().IsLocked)
                        {
                            UnlockItem(CoinType.CASH, true);
                        }
                        else
                        {
                            if (saveItem is PickupInfo)
                            {
                                BuyItem(transf, CoinType.CASH, 1, ((PickupInfo)saveItem).PriceCash);
                            }
                            if (saveItem is WeaponInfo)
                            {   
                                BuyItem(transf, CoinType.CASH, 1, ((WeaponInfo)saveItem).UnlockPriceCash);
                            }
                        }
                        break;
                    case TransactionType.BUY_WITH_GOLD:
                        if (GetCurrentItem().IsLocked)
                        {
                            UnlockItem(CoinType.GOLD, true);
                        }
                        else
                        {
                            if (saveItem is PickupInfo)
                            {
                                BuyItem(transf, CoinType.GOLD, 1, ((PickupInfo)saveItem).PriceGold);
                            }
                            if (saveItem is WeaponInfo)
                            {
                                BuyItem(transf, CoinType.GOLD, 1, (saveItem as WeaponInfo).UnlockPriceGold);
                            }
                        }
                        break;
                    case TransactionType.BUY_WITH_GOLD_X5:
                        // The bulk buttons read the PickupInfo bulk prices. The cast gives null
                        // for a non-pickup item, and the property access then throws.
                        BuyItem(transf, CoinType.GOLD, 5, (saveItem as PickupInfo).PriceGoldX5);
                        break;
                    case TransactionType.BUY_WITH_GOLD_X10:
                        BuyItem(transf, CoinType.GOLD, 10, (saveItem as PickupInfo).PriceGoldX10);
                        break;
                    // Ammo is bought with cash only, and only for an unlocked ranged weapon. The
                    // player receives AmmoBuyAmount rounds and is charged AmmoBuyPrice.
                    // SubtractSaveStats is called with playSound false because the ammo pickup
                    // sound has already played.
                    case TransactionType.BUY_AMMO:
                        //only weapon so far
                        if (GetCurrentItem() is WeaponInfo)
                        {
                            var wi = GetCurrentItem() as WeaponInfo;
                            if (wi != null && !wi.IsMelee && !wi.IsLocked)
                            {
                                if (Singleton<MenuManager>.Instance.CurrentPlayer.CheckTransaction(CoinType.CASH, wi.AmmoBuyPrice) == true)
                                {
                                    SoundManagerWrapper.PlaySound("pickup_ammo", 0.9f);
                                    Singleton<MenuManager>.Instance.CurrentPlayer.UpdateItem(wi.ID, new ItemOperation(ItemOperationType.INCREMENT_AMMO, wi.AmmoBuyAmount));
                                    SubtractSaveStats(CoinType.CASH, wi.AmmoBuyPrice, false);
                                    Singleton<HUDManager>.Instance.AddUITextCash("-", transf, wi.AmmoBuyPrice.ToString());
                                }
                                else
                                {
                                    ShowNotEnoughPopup(CoinType.CASH);
                                }
                            }
                        }
                        break;
                    // Equip opens the equip popup for weapons or items. It reads the current item
                    // through MenuManager's MainStore rather than this instance.
                    case TransactionType.EQUIP:
                        if (Singleton<MenuManager>.Instance.MainStore.GetCurrentItem() is WeaponInfo)
                        {
                            Singleton<PopupManager>.Instance.ShowPopupEquip(PopupType.EQUIP_PANEL_WEAPONS);
                        }
                        else if (Singleton<MenuManager>.Instance.MainStore.GetCurrentItem() is PickupInfo)
                        {
                            Singleton<PopupManager>.Instance.ShowPopupEquip(PopupType.EQUIP_PANEL_ITEMS);
                        }
                        break;
                    // Upgrades are paid in cash. If the player can afford the price for the
                    // current rank, a confirm popup is opened with the item. A player who cannot
                    // afford it gets the not-enough popup, and an item at maximum rank gets a
                    // notice.
                    case TransactionType.UPGRADE:
                        BaseItem upgradeItem = Singleton<MenuManager>.Instance.MainStore.GetCurrentItem();
                        var upg = upgradeItem as IUpgradable;
                        if (upg != null)
                        {
                            if (upg.IsUpgradable)
                            {
                                bool maxReached = CheckMaxLevelReached(upg);
                                if (!maxReached)
                                {
                                    if (Singleton<MenuManager>.Instance.CurrentPlayer.CheckTransaction(CoinType.CASH, GetUpgradePrice(upg)) == true)
                                    {
                                        Singleton<PopupManager>.Instance.ShowPopupConfirmUpgrade(PopupType.CONFIRM_UPGRADE, CoinType.CASH, upgradeItem);
                                    }
                                    else
                                    {
                                        ShowNotEnoughPopup(CoinType.CASH);
                                        return;
                                    }
                                }
                                else
                                {
                                    Singleton<PopupManager>.Instance.ShowPopupNotice(PopupType.NOTICE, "You have fully upgraded this weapon.", "NOTICE", true);
                                    return;
                                }
                            }
                        }
                        break;
                }
            }
            else
            {
                Debug.LogError("BuyConsumable: item ID not found in current inventory!");
                return;
            }  
        }
    }

    /// <summary>
    /// Resolves the centered row to its inventory entry by ID. The predicate checks for a null row,
    /// so with nothing centered it matches nothing, logs an error and returns null.
    /// </summary>
    public BaseItem GetCurrentItem()
    {
        UIStoreItem currentItem = GetCurrentStoreItem();
        BaseItem result = Singleton<MenuManager>.Instance.CurrentPlayer.Inventory.Find(it => currentItem != null && it.ID == currentItem.ID);
        if (result == null)
        {
            Debug.LogError("UIStore.GetCurrentItem: invItem is null!");
        }
        return result;
    }

    /// <summary>
    /// Returns the UIStoreItem on UICenterOnChild's centered object. It logs an error and returns
    /// null when either the centerer or its centered object is missing.
    /// </summary>
    private UIStoreItem GetCurrentStoreItem()
    {
        if (centerChild != null)
        {
            if (centerChild.centeredObject != null)
            {
                return centerChild.centeredObject.GetComponent<UIStoreItem>();
            }
            else
            {
                Debug.LogError("UIStore: centerChild.centeredObject is null!");
            }
        }
        else
        {
            Debug.LogError("UIStore: Center child is null!");
        }
        return null;
    }

    /// <summary>
    /// Sets the equipped flag directly on the current item, then refreshes the stats and the panel
    /// through SaveStats.
    /// </summary>
    private void Equip(bool equipped)
    {
        BaseItem item = GetCurrentItem();
        item.IsEquipped = equipped;
        SaveStats();
    }

    /// <summary>
    /// Only pickups are bought here. Any other item logs an error and returns before any balance
    /// check. On success the owned count grows by amount, price is deducted with the transaction
    /// sound, and a floating minus text plus an analytics sink event are emitted.
    /// </summary>
    private void BuyItem(Transform transf, CoinType coin, int amount, int price)
    {
        BaseItem item = GetCurrentItem();
        if (item != null)
        {
            PickupInfo pickup = item as PickupInfo;
            if (pickup == null) { Debug.LogError("BuyItem: buyItem as PickupInfo is null!"); return; }
            // The cash and gold paths are identical except for the HUD text method and the
            // analytics currency label. If the balance is too low, the not-enough popup opens for
            // that currency.
            if (coin == CoinType.CASH)
            {
                if (Singleton<MenuManager>.Instance.CurrentPlayer.CheckTransaction(coin,price))
                {
                    Singleton<MenuManager>.Instance.CurrentPlayer.UpdateItem(item.ID, new ItemOperation(ItemOperationType.INCREMENT_PICKUP_OWNED, amount));
                    SubtractSaveStats(coin, price);
                    Singleton<HUDManager>.Instance.AddUITextCash("-", transf, price.ToString());

                    if (pickup.IsBoost)
                    {
                        AnalyticsManager.NewResourceEventSink("Cash",pickup.PriceCash,"Boosts", pickup.ID);
                    }
                    else
                    {
                        AnalyticsManager.NewResourceEventSink("Cash", pickup.PriceCash, "Items", pickup.ID);
                    }
                }
                else
                {
                    //popup
                    ShowNotEnoughPopup(CoinType.CASH);
                }
            }
            else if (coin == CoinType.GOLD)
            {
                if (Singleton<MenuManager>.Instance.CurrentPlayer.CheckTransaction(coin, price))
                {
                    Singleton<MenuManager>.Instance.CurrentPlayer.UpdateItem(item.ID, new ItemOperation(ItemOperationType.INCREMENT_PICKUP_OWNED, amount));
                    SubtractSaveStats(coin, price);
                    Singleton<HUDManager>.Instance.AddUITextGold("-", transf, price.ToString());

                    if (pickup.IsBoost)
                    {
                        AnalyticsManager.NewResourceEventSink("Gold", pickup.PriceGold, "Boosts", pickup.ID);
                    }
                    else
                    {
                        AnalyticsManager.NewResourceEventSink("Gold", pickup.PriceGold, "Items", pickup.ID);
                    }
                }
                else
                {
                    //popup
                    ShowNotEnoughPopup(CoinType.GOLD);
                }
            }
        }
    }

    /// <summary>
    /// Handles unlocking of locked weapons only. Cash requires a positive cash price and the
    /// required level, and gold requires a positive gold price. If the player can pay, a confirm
    /// popup receives the weapon and price; otherwise the not-enough popup opens. Nothing is
    /// charged here, and CompleteUnlock performs the deduction.
    /// </summary>
    public void UnlockItem(CoinType coinType, bool isUnlocking)
    {
        BaseItem item = GetCurrentItem();
        if (item.IsLocked)
        {
            WeaponInfo wi = item as WeaponInfo;
            IUnlockable un = item as IUnlockable;

            if (wi != null && un != null)
            {
                if (coinType == CoinType.CASH)
                {
                    if (un.UnlockPriceCash > 0 && Singleton<MenuManager>.Instance.CurrentPlayer.LVL >= un.UnlockLVLRequired)
                    {
                        if (Singleton<MenuManager>.Instance.CurrentPlayer.CheckTransaction(coinType, un.UnlockPriceCash))
                        {
                            Singleton<PopupManager>.Instance.ShowPopupConfirmBuy(PopupType.CONFIRM_BUY, coinType, isUnlocking, wi, un.UnlockPriceCash);
                        }
                        else
                        {
                            ShowNotEnoughPopup(CoinType.CASH);
                        }
                    }
                }
                else if (coinType == CoinType.GOLD)
                {
                    if (un.UnlockPriceGold > 0)
                    {
                        if (Singleton<MenuManager>.Instance.CurrentPlayer.CheckTransaction(coinType, un.UnlockPriceGold))
                        {
                            Singleton<PopupManager>.Instance.ShowPopupConfirmBuy(PopupType.CONFIRM_BUY, coinType, isUnlocking, wi, un.UnlockPriceGold);
                        }
                        else
                        {
                            ShowNotEnoughPopup(CoinType.GOLD);
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Checks gold against the HUD_SLOT_UNLOCK default value and opens the slot-unlock confirmation
    /// with that price. CompleteSlotUnlock performs the deduction.
    /// </summary>
    public void BeginUnlockSlot(PopupSlotItem item)
    {
        if (Singleton<MenuManager>.Instance.CurrentPlayer.CheckTransaction(CoinType.GOLD, (int)SaveManager.DefaultValues.HUD_SLOT_UNLOCK))
        {
            Singleton<PopupManager>.Instance.ShowPopupUnlockSlot(PopupType.CONFIRM_UNLOCK_SLOT, item, " equip slot ", SaveManager.DefaultValues.HUD_SLOT_UNLOCK.ToString());
        }
        else
        {
            ShowNotEnoughPopup(CoinType.GOLD);
        }
    }

    /// <summary>
    /// Opens the in-app purchase screen for the missing currency.
    /// </summary>
    void ShowNotEnoughPopup(CoinType type)
    {
        FindObjectOfType<UIIAPManager>().Show(type, true);
    }

    /// <summary>
    /// Overload that always plays the transaction sound.
    /// </summary>
    void SubtractSaveStats(CoinType coin, int subtract)
    {
        SubtractSaveStats(coin, subtract, true);
    }

    /// <summary>
    /// Deducts the coins from the player instance, refreshes the menu stats and rebuilds the detail
    /// panel so the buttons reflect the new balance. It can play the transaction sound.
    /// </summary>
    public void SubtractSaveStats(CoinType coin, int subtract, bool playSound)
    {
        Singleton<MenuManager>.Instance.CurrentPlayer.SubtractCoinFromInstance(coin, subtract);
        Singleton<MenuManager>.Instance.RefreshStats();
        RefreshList();
        if (playSound) { SoundManagerWrapper.PlaySound("0012_ui_transaction", 1.0f); }
    }

    /// <summary>
    /// The crediting counterpart of SubtractSaveStats, with the same refresh order.
    /// </summary>
    public void AddSaveStats(CoinType coin, int add, bool playSound)
    {
        Singleton<MenuManager>.Instance.CurrentPlayer.AddCoinToInstance(coin, add);
        Singleton<MenuManager>.Instance.RefreshStats();
        RefreshList();
        if (playSound) { SoundManagerWrapper.PlaySound("0012_ui_transaction", 1.0f); }
    }

    /// <summary>
    /// Refreshes the menu stats and then the detail panel. RefreshList still honours its gate and
    /// FreezeUpdate.
    /// </summary>
    public void SaveStats()
    {
        Singleton<MenuManager>.Instance.RefreshStats();
        RefreshList();
    }

    public void RefreshStats()
    {
        Singleton<MenuManager>.Instance.RefreshStats();
        RefreshList();
    }

    /// <summary>
    /// Applies a confirmed upgrade. It scales weapon damage or pickup value by UpgradeMultiplier,
    /// raises the rank by one, charges the price for the old rank, then plays the upgrade sound and
    /// particles. Weapons also get a new level requirement and an achievement progress step.
    /// </summary>
    public void CompleteUpgrade(CoinType coin, BaseItem item)
    {
        IUpgradable upgradable = item as IUpgradable;
        if (upgradable == null) { Debug.LogError("CompleteUpgrade: fatal error - IUpgradable is null!"); return; }

        // Refuses to upgrade at or beyond the maximum rank, so an item at maximum rank is neither
        // changed nor charged.
        if (upgradable.CurrentUpgradeRank >= upgradable.MaxUpgradeRank) { Debug.LogError("CompleteUpgrade: fatal error - currentUpgradeRank is equal or higher to maxUpgradeRank! WHAT THE FUUUUCK"); return; }

        if (item is WeaponInfo)
        {
            WeaponInfo wi = item as WeaponInfo;
            Debug.Log("Weapon upgrade: dmg before: " + wi.Damage);
            // The result is truncated when stored. Damage 33 with multiplier 1.25 gives 41.25,
            // saved as 41.
            double newDmg = Convert.ToDouble(wi.Damage)*upgradable.UpgradeMultiplier;
            Debug.Log("Weapon upgrade: dmg after: " + newDmg);

            Singleton<MenuManager>.Instance.CurrentPlayer.UpdateItem(item.ID, new ItemOperation(ItemOperationType.SET_DMG, (int)newDmg));

            // The next upgrade requires the player's current level plus two: an upgrade done at
            // LVL 7 sets the requirement to 9.
            int lvl = (int)Singleton<MenuManager>.Instance.CurrentPlayer.LVL;
            lvl += 2;
            Singleton<MenuManager>.Instance.CurrentPlayer.UpdateItem(item.ID, new ItemOperation(ItemOperationType.SET_NEXT_UPGRADE_REQ_LVL, lvl));
            Debug.Log("Weapon upgrade: next req lvl after: " + (item as IUpgradable).NextUpgradeRequiredLVL);

            //achievement upgrade weapon to X level
            Singleton<MenuManager>.Instance.CurrentPlayer.AchievementMan.IncrementProgress(Achievements.AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL, wi);
        }
        else if (item is PickupInfo)
        {
            PickupInfo pickup = item as PickupInfo;
            Debug.Log("Pickup upgrade: val before: " + pickup.Value);
            double newVal = Convert.ToDouble(pickup.Value)*upgradable.UpgradeMultiplier;
            Debug.Log("Pickup upgrade: val after: " + newVal);
            Singleton<MenuManager>.Instance.CurrentPlayer.UpdateItem(item.ID, new ItemOperation(ItemOperationType.SET_PICKUP_VALUE, (int)newVal));
        }

        // The price is read before the rank increment below, so the charge is the same amount
        // GetUpgradePrice showed on the upgrade button.
        int subtract = GetUpgradePrice(upgradable);


        //add stats while upgrading
        Singleton<MenuManager>.Instance.CurrentPlayer.UpdateItem(item.ID, new ItemOperation(ItemOperationType.INCREMENT_UPGRADED_RANK,1)); 
        SubtractSaveStats(coin, subtract,false);
        SoundManagerWrapper.PlaySound("Upgrade2", 1.0f);
        EmitUpgradeParticle();
    }

    /// <summary>
    /// Treats reaching the maximum rank as done. A rank above the maximum also counts as done, with
    /// a warning.
    /// </summary>
    public bool CheckMaxLevelReached(IUpgradable upg)
    {
        if (upg.CurrentUpgradeRank == upg.MaxUpgradeRank)
        {
            return true;
        }
        else if (upg.CurrentUpgradeRank > upg.MaxUpgradeRank)
        {
            Debug.LogWarning("CheckMaxLevelReached: CurrentUpgradeRank higher than  MaxUpgradeRank!");
            return true;
        }
        return false;
    }

    /// <summary>
    /// The price scales linearly with the current rank. Rank 0 costs UpgradePrice, so with
    /// UpgradePrice 100 ranks 0 and 1 both cost 100 and rank 3 costs 300.
    /// </summary>
    public int GetUpgradePrice(IUpgradable upg)
    {
        int price = 0;
        if (upg.CurrentUpgradeRank > 0)
        {
            price = upg.CurrentUpgradeRank * upg.UpgradePrice;
        }
        else
        {
            price = upg.UpgradePrice;
        }
        return price;
    }

    /// <summary>
    /// The damage gain for one upgrade, rounded to the nearest integer. Damage 40 at multiplier
    /// 1.25 gives 50 − 40 = 10. Convert.ToInt32 rounds halves to even, so a gain of 2.5 gives 2.
    /// </summary>
    public int GetUpgradeValueIncrease(WeaponInfo wi, IUpgradable upg)
    {
        return Convert.ToInt32(wi.Damage*upg.UpgradeMultiplier - wi.Damage);
    }

    /// <summary>
    /// Deducts the slot price in gold, with the transaction sound.
    /// </summary>
    public void CompleteSlotUnlock(int subtract)
    {
        SubtractSaveStats(CoinType.GOLD, subtract);
    }

    /// <summary>
    /// Clears the lock flag before deducting coins, because SubtractSaveStats calls RefreshList and
    /// the panel should then show the unlocked layout. The price charged is the weapon's unlock
    /// price for the chosen currency.
    /// </summary>
    public void CompleteUnlock(CoinType coin, WeaponInfo wi)
    {
        wi.IsLocked = false;
        if (coin == CoinType.CASH)
        {
            AnalyticsManager.NewResourceEventSink("Cash", wi.UnlockPriceCash, "Weapons", wi.ID);
            SubtractSaveStats(coin, wi.UnlockPriceCash);
        }
        else if (coin == CoinType.GOLD)
        {
            AnalyticsManager.NewResourceEventSink("Gold", wi.UnlockPriceGold, "Weapons", wi.ID);
            SubtractSaveStats(coin, wi.UnlockPriceGold);
        }
        RefreshList();
    }
}
