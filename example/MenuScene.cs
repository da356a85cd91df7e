using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// The MainMenu scene: what the scene file holds for the menu's scripts.
/// </summary>
public static class MenuScene
{
    public const string NAME = "MainMenu";
    public const string HEADER = "Header";

    /// <summary>
    /// Builds the whole MainMenu hierarchy. Names given to objects matter because scripts look them
    /// up by name; UIIAPItem.Init, for one, finds the children that Panels.Pack creates.
    /// </summary>
    public static void Build()
    {
        MenuManager menu = Kit.Obj<MenuManager>("MenuManager");
        Kit.Obj<MasterAudio>("MasterAudio");
        AdsManager ads = Kit.Obj<AdsManager>("AdsManager");
        SettingsManager settings = Kit.Obj<SettingsManager>("SettingsManager");
        // The music AudioSource sits on a child of the settings object, not on the settings object
        // itself.
        Kit.Set(settings, "music", Kit.Obj<AudioSource>("Music", settings.gameObject));
        UISocialManager social = Kit.Obj<UISocialManager>("SocialManager");
        ExplodeRigidbody explode = Kit.Obj<ExplodeRigidbody>("ExplodeTarget");
        Kit.Obj<CloudManager>("CloudManager");

        GameObject root = Kit.Obj("UI Root");
        GameObject camera = Kit.Obj("Camera", root);
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();

        BuildMap(root, menu, social);
        BuildPreBattle(root, menu);
        BuildStore(root, menu);
        // The currency store must exist before the top bar, whose two buttons open it.
        UIIAPManager iap = Panels.CurrencyStore(root);
        menu.UIIapManager = iap;

        GameObject topBar = Kit.Obj("TopBar", root);
        // HEADER is public so other code can refer to this object's name without repeating the
        // string.
        GameObject header = Kit.Obj(HEADER, topBar);
        Kit.Set(menu, "lblCash", Kit.Label("lblCash", header));
        Kit.Set(menu, "lblGeld", Kit.Label("lblGeld", header));
        Kit.Set(menu, "lblLVL", Kit.Label("lblLVL", header));
        Kit.Set(menu, "prgXP", Kit.Sprite("prgXP", header, "xp_bar"));
        Panels.Button("btnGetCash", topBar, () => iap.Show(CoinType.CASH, false));
        Panels.Button("btnGetGold", topBar, () => iap.Show(CoinType.GOLD, false));

        GameObject footer = Kit.Obj("footerButtons", root);
        Kit.Set(menu, "footerButtons", footer);
        // Badge returns the badge's UINotification, so the menu's notification fields get that
        // component rather than the button.
        Kit.Set(menu, "notifStore", Badge(Panels.Button("btnStore", footer, menu.ShowHideStore)));
        Kit.Set(menu, "notifAchievements", Badge(Panels.Button("btnAchievements", footer, menu.ShowHideAchievemntPanel)));
        Panels.Button("btnDaily", footer, menu.ShowHideDailyPanel);
        Panels.Button("btnProfile", footer, menu.ShowHideProfile);
        Panels.Button("btnMissions", footer, menu.ShowHideMissionsPanel);
        Panels.Button("btnSettings", footer, settings.ShowSettingsWindow);
        Panels.Button("btnFreeGold", footer, ads.UIRewardVideoClick);
        Panels.Button("btnOffer", footer, menu.ShowOfferPopup);
        // The leaderboards button is also kept by the social manager as GameCenterBtn.
        Kit.Set(social, "GameCenterBtn", Panels.Button("btnLeaderboards", footer, social.ShowLeaderBoardsUI));
        Panels.Button("btnGameAchievements", footer, social.ShowAchivsUI);

        GameObject profileGo = Kit.Obj("ProfileWindow", root, false);
        UIProfilePanel profile = profileGo.AddComponent<UIProfilePanel>();
        Kit.Set(profile, "alpha", Kit.Tween<TweenAlpha>(profileGo));
        Kit.Set(profile, "lblKills", Kit.Label("lblKills", profileGo));
        // The object name and the field name differ here ("lblCashEarned" goes into lblCash), so
        // renaming one does not rename the other.
        Kit.Set(profile, "lblCash", Kit.Label("lblCashEarned", profileGo));
        Kit.Set(profile, "lblMissions", Kit.Label("lblMissions", profileGo));
        // The object is "lblHeadshots" but the field is "lblHeadshot".
        Kit.Set(profile, "lblHeadshot", Kit.Label("lblHeadshots", profileGo));
        Kit.Set(profile, "lblXP", Kit.Label("lblXP", profileGo));
        // Closing calls the same toggle as the footer's btnProfile, so both buttons flip one
        // state.
        Panels.Button("btnCloseProfile", profileGo, menu.ShowHideProfile);
        Kit.Set(menu, "ProfileWindow", profileGo);

        GameObject achievements = Kit.Obj("AchievementWindow", root, false);
        Panels.Button("btnCloseAchievements", achievements, menu.ShowHideAchievemntPanel);
        Goals(achievements, false);
        Kit.Set(menu, "AchievementWindow", achievements);
        GameObject daily = Kit.Obj("DailyChallengeWindow", root, false);
        Panels.Button("btnCloseDaily", daily, menu.ShowHideDailyPanel);
        Goals(daily, true);
        Kit.Set(menu, "DailyChallengeWindow", daily);

        Kit.Set(settings, "settingsWindow", Panels.SettingsWindow(root));
        menu.OfferPopup = BuildOffer(root);
        Kit.Set(social, "PopupRate", BuildRatePopup(root));
        BuildPopups(root);

        GameObject loading = Kit.Obj("LoadingPanel", root);
        loading.AddComponent<UIPanel>();
        Kit.Tween<TweenAlpha>(loading);
        UILoadingPanel loadingPanel = loading.AddComponent<UILoadingPanel>();
        Kit.Set(loadingPanel, "texMissionImage", Kit.Obj<UITexture>("texMissionImage", loading, false));
        Kit.Label("lblLoading", Kit.Obj("Loading", loading, false), "LOADING...");

        HUDManager hud = Kit.Obj<HUDManager>("HUDManager", root);
        Kit.Obj<HUDText>("HUDText", Kit.Obj("HUDTextAnchor", hud.gameObject));
        Kit.Set(hud, "headshot", Kit.Obj<HUDText>("HUDHeadshot", hud.gameObject));

        UITutorialManager tutorial = Kit.Obj<UITutorialManager>("TutorialManager", root);
        GameObject panel = Kit.Obj("TutorialPanel", tutorial.gameObject);
        Kit.Set(tutorial, "panel", panel);
        Kit.Set(tutorial, "lblMessage", Kit.Label("lblTutorialMessage", panel));

        // The debug panel's buttons dispatch on their own names (DebugManager.OnClick).
        GameObject debug = Kit.Obj("DebugPanel", root);
        // Every button gets its own DebugManager, and each of them points at the same
        // ExplodeRigidbody.
        foreach (string name in new[] { "btnRigid", "btnRagdoll", "btnScrn", "btnAddGold", "btnAddGeldDebug", "btnAddCashDbg", "btnAddCash", "btnXPAdd",
            "btnAddAchievementHeadshot", "btnAddAchievementKillUsingWeapon", "btnAddAchievementUpgrade", "btnAddAchievementUpgrade2", "btnAddDaily" })
        {
            GameObject button = Panels.Button(name, debug);
            button.AddComponent<DebugManager>().exp = explode;
            // Only btnScrn carries a text label.
            if (name == "btnScrn")
            {
                Kit.Label("lblScrn", button, "DEBUG");
            }
        }

        GameObject fader = Kit.Obj("screenFader", root);
        UIWidget black = fader.AddComponent<UIWidget>();
        black.color = Color.black;
        // The size is read from Screen once, when Build runs.
        black.SetDimensions(Screen.width, Screen.height);
        Kit.Tween<TweenAlpha>(fader);
        fader.AddComponent<Fader>();
        Kit.Set(menu, "screenFader", fader);
    }

    private static void BuildMap(GameObject root, MenuManager menu, UISocialManager social)
    {
        GameObject missions = Kit.Obj("Missions", root);
        missions.AddComponent<UIPanel>();
        TweenAlpha alpha = Kit.Tween<TweenAlpha>(missions);
        UIMap map = missions.AddComponent<UIMap>();
        Kit.Set(map, "missionAlpha", alpha);
        Kit.Set(menu, "missionsTween", alpha);
        Kit.Set(menu, "Missions", missions);

        var elements = new List<UIMapElement>();
        // Yields btnMissionMain, then btnMission2 to btnMission6: six quest markers.
        for (int i = 1; i <= 6; i++)
        {
            elements.Add(MapElement(i == 1 ? "btnMissionMain" : "btnMission" + i, map, MapElementType.QUEST_MAIN));
        }
        UIMapElement storeElement = MapElement("btnMapStore", map, MapElementType.STORE);
        // The lookup finds the lblTitle label that MapElement creates for every marker.
        Kit.Find<UILabel>(storeElement.gameObject, "lblTitle").text = "STORE";
        // The store marker is appended after the quest markers, so it is always the seventh and
        // last element.
        elements.Add(storeElement);
        Kit.Set(map, "elements", elements);

        GameObject like = Panels.Button("btnFBLike", missions, social.ConnectFB);
        UIMapButtonParticle likeParticle = like.AddComponent<UIMapButtonParticle>();
        Kit.Set(likeParticle, "particle", Particle("Particle", like));
        Kit.Set(likeParticle, "AutoEnableEffect", true);
        Kit.Label("lblReward", like);
        Kit.Set(social, "FBLikeButton", like);
    }

    private static UIMapElement MapElement(string name, UIMap map, MapElementType type)
    {
        GameObject go = Kit.Button(name, map.gameObject);
        // The tween's end scale is 1.1 on every axis.
        Kit.Tween<TweenScale>(go).to = Vector3.one * 1.1f;
        UIMapElement element = go.AddComponent<UIMapElement>();
        element.ButtonType = type;
        Kit.Set(element, "backgroundSprite", Kit.Sprite("Background", go, "map_marker"));
        Kit.Set(element, "titleLbl", Kit.Label("lblTitle", go));
        Kit.Set(element, "particle", Particle("Particle", go));
        // This relies on Kit.Button having added the UIButton.
        Kit.Set(element, "thisBtn", go.GetComponent<UIButton>());
        Kit.Set(element, "parent", map);
        return element;
    }

    private static void BuildPreBattle(GameObject root, MenuManager menu)
    {
        GameObject go = Kit.Obj("preBattlePanel", root, false);
        Kit.Tween<TweenAlpha>(go);
        UIPreBattlePanel panel = go.AddComponent<UIPreBattlePanel>();
        Kit.Set(panel, "lblMissionTitle", Kit.Label("lblMissionTitle", go));
        Kit.Set(panel, "lblMissionDesc", Kit.Label("lblMissionDesc", go));
        Kit.Set(panel, "lblDifficulty", Kit.Label("lblDifficulty", go));
        Kit.Set(panel, "texMissionIcon", Kit.Obj<UITexture>("texMissionIcon", go));
        GameObject weapon = Kit.Obj("RecommendedWeapon", go);
        // The field lblWeaponIcon takes a UISprite, not a label.
        Kit.Set(panel, "lblWeaponIcon", Kit.Sprite("sprWeaponIcon", weapon));
        Kit.Set(panel, "lblWeaponName", Kit.Label("lblWeaponName", weapon));
        // View centres the store on the recommended weapon, so it goes with the group SetMissionWindow hides.
        Panels.Button("btnView", weapon, panel.View);
        Kit.Set(panel, "lblRewardCash", Kit.Label("lblRewardCash", Kit.Obj("RewardCash", go)));
        Kit.Set(panel, "lblRewardGold", Kit.Label("lblRewardGold", Kit.Obj("RewardGold", go)));
        Kit.Set(panel, "lblRewardXP", Kit.Label("lblRewardXP", Kit.Obj("RewardXP", go)));
        // The fight button is also kept as fightBtn.
        GameObject fight = Panels.Button("btnFight", go, panel.Play);
        Kit.Set(panel, "fightBtn", fight);
        Panels.Button("btnClose", go, panel.Close);
        Kit.Set(menu, "preBattlePanel", panel);

    }

    private static void BuildStore(GameObject root, MenuManager menu)
    {
        GameObject window = Kit.Obj("StoreWindow", root, false);
        window.AddComponent<UIPanel>();
        Kit.Tween<TweenAlpha>(window);
        Kit.Set(menu, "StoreWindow", window);

        // Store has its own UIPanel inside the window's UIPanel.
        GameObject storeGo = Kit.Obj("Store", window);
        storeGo.AddComponent<UIPanel>();
        TweenAlpha tweenGrid = Kit.Tween<TweenAlpha>(storeGo);
        UIStore store = storeGo.AddComponent<UIStore>();
        Kit.Set(store, "tweenGrid", tweenGrid);
        menu.MainStore = store;

        GameObject tabsGo = Kit.Obj("Tabs", storeGo);
        UITabManager tabs = tabsGo.AddComponent<UITabManager>();
        Panels.Tab("btnTabWeapons", tabsGo, "WEAPONS");
        Panels.Tab("btnTabItems", tabsGo, "ITEMS");
        Panels.Tab("btnTabBoosts", tabsGo, "BOOSTS");
        // The same UITabManager goes both into the Tabs property and into the tabs field.
        store.Tabs = tabs;
        Kit.Set(store, "tabs", tabs);

        // The list: a grid centred on one tile; a tapped tile is centred.
        GameObject scroll = Kit.Obj("ScrollView", storeGo);
        scroll.AddComponent<UIScrollView>();
        GameObject grid = Kit.Obj("Grid", scroll);
        grid.AddComponent<UIGrid>();
        grid.AddComponent<UICenterOnChild>();
        // A store tile, so it has no lblAmount or lblUnlocked; it is kept as the store's BaseItem.
        GameObject tile = Tile("BaseItem", grid, false);
        // The collider is what lets NGUI deliver taps and drags to the tile, so UICenterOnClick
        // and UIDragScrollView can act on them.
        tile.AddComponent<BoxCollider>();
        tile.AddComponent<UICenterOnClick>();
        tile.AddComponent<UIDragScrollView>();
        store.BaseItem = tile;

        GameObject details = Kit.Obj("Details", storeGo);
        store.lblWeapon = StoreText("lblWeapon", details);
        store.lblDesc = StoreText("lblDesc", details);
        store.lblRank = StoreText("lblRank", details);
        store.lblDamage = StoreText("lblDamage", details);
        store.lblDamageUpg = StoreText("lblDamageUpg", details);
        store.lblAmmo = StoreText("lblAmmo", details);
        store.lblOwned = StoreText("lblOwned", details);
        Kit.Set(store, "sprDamage", Kit.Sprite("sprDamage", details, "damage"));
        Kit.Set(store, "cntStats", Kit.Obj("cntStats", details));
        Kit.Set(store, "weaponIconBig", Kit.Sprite("sprWeaponIconBig", details));
        Kit.Set(store, "UpgradeParticle", Particle("UpgradeParticle", details));

        GameObject buttons = Kit.Obj("Buttons", storeGo);
        Kit.Set(store, "buttons", buttons.AddComponent<UIWidget>());
        Kit.Set(store, "tweenButtons", Kit.Tween<TweenAlpha>(buttons));
        store.btnEquip = StoreButton("btnEquip", buttons, TransactionType.EQUIP, "lblEquip");
        // The upgrade button shows only a price; its lblPrice starts empty.
        store.btnUpgrade = StoreButton("btnUpgrade", buttons, TransactionType.UPGRADE, "lblPrice");
        store.btnBuyWithCash = StoreButton("btnBuyCash", buttons, TransactionType.BUY_WITH_CASH, "lblBuy", "lblPrice");
        store.btnBuyWithGold = StoreButton("btnBuyGold", buttons, TransactionType.BUY_WITH_GOLD, "lblBuy", "lblPrice");
        store.btnBuyWithGoldX5 = StoreButton("btnBuyGoldX5", buttons, TransactionType.BUY_WITH_GOLD_X5, "lblBuy", "lblPrice");
        store.btnBuyWithGoldX10 = StoreButton("btnBuyGoldX10", buttons, TransactionType.BUY_WITH_GOLD_X10, "lblBuy", "lblPrice");
        // On the ammo button, lblAmount starts as "AMMO".
        store.btnBuyAmmo = StoreButton("btnBuyAmmo", buttons, TransactionType.BUY_AMMO, "lblAmount", "lblPrice");

        // The 3-D models shown for the centred weapon: one per weapon ID, beside the turntable's Rotate transform.
        GameObject anchor = Kit.Obj("WeaponAnchor", window);
        foreach (BaseItem item in PredefinedWeapons.INVENTORY)
        {
            // Only weapons get a model slot; other inventory items are skipped.
            if (item is WeaponInfo)
            {
                Kit.Obj(item.ID, anchor, false);
            }
        }
        Kit.Set(store, "WeaponAnchor", anchor);
        // Rotate is created after the per-weapon children, so it is the anchor's last child.
        Kit.Set(store, "Rotate", Kit.Obj("Rotate", anchor).transform);

        Panels.Button("btnCloseStore", window, menu.ShowHideStore);
    }



    /// <summary>
    /// The achievements or daily challenges list: a grid holding the row template the panel copies,
    /// one row per goal, named after the goal's ID.
    /// </summary>
    private static void Goals(GameObject window, bool daily)
    {
        UIAchievementsPanel panel = window.AddComponent<UIAchievementsPanel>();
        Kit.Set(panel, "isDaily", daily);
        GameObject grid = Kit.Obj("Grid", window);
        Kit.Set(panel, "grid", grid.AddComponent<UIGrid>());
        GameObject row = Kit.Obj("Row", grid);
        foreach (string label in new[] { "lblTitle", "lblDesc", "lblProgress", "lblTier" })
        {
            Kit.Label(label, row);
        }
        // The collect button's label is lblReward, a child of btnCollect rather than of the row.
        Kit.Label("lblReward", Panels.Button("btnCollect", row));
        Kit.Set(panel, "baseItem", row);
    }

    private static UISpecialOfferPopup BuildOffer(GameObject root)
    {
        // The popup is its own container, so closing it also stops its countdown.
        GameObject container = Kit.Obj("SpecialOffer", root, false);
        UISpecialOfferPopup offer = container.AddComponent<UISpecialOfferPopup>();
        Kit.Set(offer, "container", container);
        // Each label is named after the field it fills, so one string serves both; renaming it
        // changes both.
        foreach (string field in new[] { "lblTitle", "lblRibbonOff", "lblUSDPrice", "lblOfferEnd", "lblItemCash", "lblItemGold", "lblWeapon",
            "lblItemTop", "lblItemBottom", "lblItemBottom2", "lblItemBottom3", "lblItemBottom4" })
        {
            Kit.Set(offer, field, Kit.Label(field, container));
        }
        // Each sprite's object name is also its field name.
        foreach (string field in new[] { "sprWeapon", "sprItemTop", "sprItemBottom", "sprItemBottom2", "sprItemBottom3", "sprItemBottom4" })
        {
            Kit.Set(offer, field, Kit.Sprite(field, container));
        }
        Kit.Set(offer, "effect", Particle("effect", container));
        Panels.Button("btnBuyOffer", container, offer.PurchaseOffer);
        Panels.Button("btnCloseOffer", container, offer.ClosePopup);
        return offer;
    }

    private static GameObject BuildRatePopup(GameObject root)
    {
        // The returned object becomes the social manager's PopupRate.
        GameObject go = Kit.Obj("PopupRate", root, false);
        UIRatePopup rate = go.AddComponent<UIRatePopup>();
        Kit.Set(rate, "lblTitle", Kit.Label("lblTitle", go));
        Kit.Set(rate, "lblMessage", Kit.Label("lblMessage", go));
        // These use Kit.Button, not Panels.Button, so they get no "button" sprite. Each label is
        // stored from under its own button.
        Kit.Set(rate, "lblRate13", Kit.Label("lblRate13", Kit.Button("btnRate13", go, rate.Rate13)));
        Kit.Set(rate, "lblRate45", Kit.Label("lblRate45", Kit.Button("btnRate45", go, rate.Rate45)));
        Kit.Set(rate, "lblLater", Kit.Label("lblLater", Kit.Button("btnLater", go, rate.Later)));
        return go;
    }

    /// <summary>
    /// The popup windows. Several may be open at once and share button names; a window built earlier
    /// lies on top, so `click btnPositive` finds its button first.
    /// </summary>
    private static void BuildPopups(GameObject root)
    {
        PopupManager popups = Kit.Obj<PopupManager>("Popups", root);
        GameObject parent = popups.gameObject;
        // The notice's button is btnOK (PopupButton.BTN_OK), typed OK: a btnPositive would be hidden by the first notice.
        popups.PopupNotice = Popup("PopupNotice", parent, true, "btnOK");
        // These three popups show a message line.
        popups.PopupUnlockSlot = Popup("PopupUnlockSlot", parent, true, "btnPositive", "btnNegative");
        popups.PopupConfirm = Popup("PopupConfirm", parent, true, "btnPositive", "btnNegative");
        popups.PopupExit = Popup("PopupExit", parent, true, "btnPositive", "btnNegative");

        // The equip popup has no message; its two slot windows take that place.
        popups.PopupEquip = Popup("PopupEquip", parent, false, "btnPositive", "btnNegative");
        GameObject weapons = Kit.Obj("WeaponsWindow", popups.PopupEquip.gameObject);
        // Slots are named "cntEquipItem 1" to "cntEquipItem 3" here and "cntEquipItem 1" to
        // "cntEquipItem 5" in ItemWindow, so a name is unique only within its window.
        Slot(weapons, 1, HUDSlot.WEAPON_FIRST);
        Slot(weapons, 2, HUDSlot.WEAPON_SECOND);
        Slot(weapons, 3, HUDSlot.MELEE_FIRST);
        // The item window starts hidden and the weapons window shown.
        GameObject items = Kit.Obj("ItemWindow", popups.PopupEquip.gameObject, false);
        Slot(items, 1, HUDSlot.ITEM_PRIMARY);
        Slot(items, 2, HUDSlot.ITEM_SECONDARY);
        Slot(items, 3, HUDSlot.BOOST_FIRST);
        Slot(items, 4, HUDSlot.BOOST_SECOND);
        Slot(items, 5, HUDSlot.BOOST_THIRD);
        Kit.Set(popups.PopupEquip, "WeaponsWindow", weapons);
        Kit.Set(popups.PopupEquip, "ItemWindow", items);

        popups.PopupLevlReached = Popup("PopupLevlReached", parent, false, "btnPositive");
        GameObject levelUp = popups.PopupLevlReached.gameObject;
        GameObject effect = Kit.Obj("UIParticleEffect", levelUp);
        effect.AddComponent<ParticleSystem>();
        Kit.Set(popups.PopupLevlReached, "UIParticleEffect", effect);
        GameObject rewards = Kit.Obj("Rewards", levelUp);
        rewards.AddComponent<UIScrollView>();
        GameObject grid = Kit.Obj("RewardGrid", rewards);
        grid.AddComponent<UIGrid>();
        // scrollView receives the GameObject, not the UIScrollView component.
        Kit.Set(popups.PopupLevlReached, "scrollView", rewards);
        // A reward tile, so it carries lblAmount and lblUnlocked.
        Kit.Set(popups.PopupLevlReached, "baseItem", Tile("RewardItem", grid, true));
    }

    private static PopupWindow Popup(string name, GameObject parent, bool message, params string[] buttons)
    {
        GameObject go = Kit.Obj(name, parent, false);
        Kit.Tween<TweenAlpha>(go);
        PopupWindow window = go.AddComponent<PopupWindow>();
        Kit.Set(window, "lblTitle", Kit.Label("lblTitle", go));
        if (message)
        {
            Kit.Set(window, "lblMessage", Kit.Label("lblMessage", go));
        }
        foreach (string button in buttons)
        {
            // Only btnNegative is typed CANCEL; every other name, btnOK included, is typed OK.
            // Each button's text label is lblText.
            PopupButton(button, go, button == "btnNegative" ? PopupButtonType.CANCEL : PopupButtonType.OK, "lblText");
        }
        return window;
    }


    private static GameObject PopupButton(string name, GameObject parent, PopupButtonType type, string label, bool active = true)
    {
        // active is handed to Kit.Button, so a button can start hidden.
        GameObject go = Kit.Button(name, parent, null, active);
        go.AddComponent<PopupButton>().BtnType = type;
        Kit.Label(label, go);
        return go;
    }

    /// <summary>
    /// One equip slot: a locked view (tap to unlock) or the equipped item (tap to equip the store's item).
    /// </summary>
    private static void Slot(GameObject window, int number, HUDSlot type)
    {
        GameObject go = Kit.Button("cntEquipItem " + number, window);
        PopupSlotItem slot = go.AddComponent<PopupSlotItem>();
        slot.SlotType = type;
        // The locked view starts hidden and the item view shown.
        GameObject locked = PopupButton("LockedSlot", go, PopupButtonType.UNLOCK_SLOT, "lblUnlock", false);
        // lblUnlock is the label PopupButton just created.
        Kit.Find<UILabel>(locked, "lblUnlock").text = "UNLOCK";
        Kit.Set(slot, "lockedItemObj", locked);
        GameObject item = Kit.Obj("EquipItem", go);
        GameObject tap = PopupButton("btnEquipTap", item, PopupButtonType.EQUIP_SLOT, "lblItemName");
        Kit.Set(slot, "equipItemObj", item);
        Kit.Set(slot, "sprIcon", Kit.Sprite("sprIcon", tap));
        Kit.Set(slot, "lblItemName", Kit.Find<UILabel>(tap, "lblItemName"));
        // A tap on the slot lands on the button lying over it, the locked view's or the item's.
        EventDelegate.Add(go.GetComponent<UIButton>().onClick, () => go.GetComponentInChildren<PopupButton>().SendMessage("OnClick"));
    }

    /// <summary>
    /// A store or reward tile with the children UIStoreItem looks up. Only a reward tile has the
    /// amount and the reward label (lblUnlocked: the reward's amount, or UNLOCKED for an item); on a
    /// store tile, with no lblUnlocked, UIStoreItem.Unlock hides the lock instead.
    /// </summary>
    private static GameObject Tile(string name, GameObject parent, bool reward)
    {
        GameObject go = Kit.Obj(name, parent);
        UISprite lockIcon = Kit.Sprite("lock", go, "lock");
        Kit.Label("lblRequiredLVL", lockIcon.gameObject);
        // The lock and its level label start hidden.
        lockIcon.gameObject.SetActive(false);
        GameObject back = Kit.Sprite("Sprite", go, "tile").gameObject;
        Kit.Label("lblItemName", back);
        if (reward)
        {
            Kit.Label("lblAmount", back);
        }
        // "EQUIPPED" starts hidden on every tile.
        Kit.Label("lblEquipped", back, "EQUIPPED").gameObject.SetActive(false);
        if (reward)
        {
            Kit.Label("lblUnlocked", back);
        }
        UISprite ribbon = Kit.Sprite("sprRibbon", go, "ribbon");
        Kit.Label("lblNew", ribbon.gameObject);
        // The ribbon and its lblNew start hidden.
        ribbon.gameObject.SetActive(false);
        Kit.Sprite("icon", go);
        return go;
    }

    private static StoreButton StoreButton(string name, GameObject parent, TransactionType type, params string[] labels)
    {
        GameObject go = Kit.Button(name, parent);
        StoreButton button = go.AddComponent<StoreButton>();
        Kit.Set(button, "ButtonType", type);
        Kit.Sprite("Background", go, "button");
        foreach (string label in labels)
        {
            // lblBuy gets "BUY", lblEquip "EQUIP", lblAmount "AMMO"; any other name, such as
            // lblPrice, starts empty.
            Kit.Label(label, go, label == "lblBuy" ? "BUY" : label == "lblEquip" ? "EQUIP" : label == "lblAmount" ? "AMMO" : "");
        }
        // Only the cash-buy and upgrade buttons get a level lock, and it starts hidden.
        if (type == TransactionType.BUY_WITH_CASH || type == TransactionType.UPGRADE)
        {
            GameObject locked = Kit.Sprite("CashLocked", go, "lock").gameObject;
            Kit.Label("lblRequiredLvl", locked);
            locked.SetActive(false);
        }
        return button;
    }

    private static StoreLabel StoreText(string name, GameObject parent)
    {
        return Kit.Label(name, parent).gameObject.AddComponent<StoreLabel>();
    }




    private static UINotification Badge(GameObject button)
    {
        UISprite badge = Kit.Sprite("sprNotification", button, "badge");
        UINotification notification = Kit.Label("lblNotification", badge.gameObject).gameObject.AddComponent<UINotification>();
        // The badge starts hidden; the notification component sits on its label.
        badge.gameObject.SetActive(false);
        return notification;
    }

    private static ParticleSystem Particle(string name, GameObject parent)
    {
        GameObject go = Kit.Obj(name, parent);
        go.AddComponent<ParticleSystemRenderer>();
        return go.AddComponent<ParticleSystem>();
    }
}
