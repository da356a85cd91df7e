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

    public static void Build()
    {
        MenuManager menu = Kit.Obj<MenuManager>("MenuManager");
        Kit.Obj<MasterAudio>("MasterAudio");
        Kit.Obj<UIIAPInitalizer>("IAPInitalizer");
        AdsManager ads = Kit.Obj<AdsManager>("AdsManager");
        SettingsManager settings = Kit.Obj<SettingsManager>("SettingsManager");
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
        UIIAPManager iap = BuildCurrencyStore(root);
        menu.UIIapManager = iap;

        GameObject topBar = Kit.Obj("TopBar", root);
        GameObject header = Kit.Obj(HEADER, topBar);
        Kit.Set(menu, "lblCash", Kit.Label("lblCash", header));
        Kit.Set(menu, "lblGeld", Kit.Label("lblGeld", header));
        Kit.Set(menu, "lblLVL", Kit.Label("lblLVL", header));
        Kit.Set(menu, "prgXP", Kit.Sprite("prgXP", header, "xp_bar"));
        Button("btnGetCash", topBar, () => iap.Show(CoinType.CASH, false));
        Button("btnGetGold", topBar, () => iap.Show(CoinType.GOLD, false));

        GameObject footer = Kit.Obj("footerButtons", root);
        Kit.Set(menu, "footerButtons", footer);
        Kit.Set(menu, "notifStore", Badge(Button("btnStore", footer, menu.ShowHideStore)));
        Kit.Set(menu, "notifAchievements", Badge(Button("btnAchievements", footer, menu.ShowHideAchievemntPanel)));
        Button("btnDaily", footer, menu.ShowHideDailyPanel);
        Button("btnProfile", footer, menu.ShowHideProfile);
        Button("btnMissions", footer, menu.ShowHideMissionsPanel);
        Button("btnSettings", footer, settings.ShowSettingsWindow);
        Button("btnFreeGold", footer, ads.UIRewardVideoClick);
        Button("btnOffer", footer, menu.ShowOfferPopup);
        Kit.Set(social, "GameCenterBtn", Button("btnLeaderboards", footer, social.ShowLeaderBoardsUI));
        Button("btnGameAchievements", footer, social.ShowAchivsUI);

        GameObject profileGo = Kit.Obj("ProfileWindow", root, false);
        UIProfilePanel profile = profileGo.AddComponent<UIProfilePanel>();
        Kit.Set(profile, "alpha", Kit.Tween<TweenAlpha>(profileGo));
        Kit.Set(profile, "lblKills", Kit.Label("lblKills", profileGo));
        Kit.Set(profile, "lblCash", Kit.Label("lblCashEarned", profileGo));
        Kit.Set(profile, "lblMissions", Kit.Label("lblMissions", profileGo));
        Kit.Set(profile, "lblHeadshot", Kit.Label("lblHeadshots", profileGo));
        Kit.Set(profile, "lblXP", Kit.Label("lblXP", profileGo));
        Button("btnCloseProfile", profileGo, menu.ShowHideProfile);
        Kit.Set(menu, "ProfileWindow", profileGo);

        GameObject achievements = Kit.Obj("AchievementWindow", root, false);
        Button("btnCloseAchievements", achievements, menu.ShowHideAchievemntPanel);
        Kit.Set(menu, "AchievementWindow", achievements);
        GameObject daily = Kit.Obj("DailyChallengeWindow", root, false);
        Button("btnCloseDaily", daily, menu.ShowHideDailyPanel);
        Kit.Set(menu, "DailyChallengeWindow", daily);

        Kit.Set(settings, "settingsWindow", BuildSettings(root));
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
        foreach (string name in new[] { "btnRigid", "btnRagdoll", "btnScrn", "btnAddGold", "btnAddGeldDebug", "btnAddCashDbg", "btnAddCash", "btnXPAdd",
            "btnAddAchievementHeadshot", "btnAddAchievementKillUsingWeapon", "btnAddAchievementUpgrade", "btnAddAchievementUpgrade2", "btnAddDaily" })
        {
            GameObject button = Button(name, debug);
            button.AddComponent<DebugManager>().exp = explode;
            if (name == "btnScrn")
            {
                Kit.Label("lblScrn", button, "DEBUG");
            }
        }

        GameObject fader = Kit.Obj("screenFader", root);
        UIWidget black = fader.AddComponent<UIWidget>();
        black.color = Color.black;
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
        for (int i = 1; i <= 6; i++)
        {
            elements.Add(MapElement(i == 1 ? "btnMissionMain" : "btnMission" + i, map, MapElementType.QUEST_MAIN));
        }
        UIMapElement storeElement = MapElement("btnMapStore", map, MapElementType.STORE);
        Kit.Find<UILabel>(storeElement.gameObject, "lblTitle").text = "STORE";
        elements.Add(storeElement);
        Kit.Set(map, "elements", elements);

        GameObject like = Button("btnFBLike", missions, social.ConnectFB);
        UIMapButtonParticle likeParticle = like.AddComponent<UIMapButtonParticle>();
        Kit.Set(likeParticle, "particle", Particle("Particle", like));
        Kit.Set(likeParticle, "AutoEnableEffect", true);
        Kit.Label("lblReward", like);
        Kit.Set(social, "FBLikeButton", like);
    }

    private static UIMapElement MapElement(string name, UIMap map, MapElementType type)
    {
        GameObject go = Kit.Button(name, map.gameObject);
        Kit.Tween<TweenScale>(go).to = Vector3.one * 1.1f;
        UIMapElement element = go.AddComponent<UIMapElement>();
        element.ButtonType = type;
        Kit.Set(element, "backgroundSprite", Kit.Sprite("Background", go, "map_marker"));
        Kit.Set(element, "titleLbl", Kit.Label("lblTitle", go));
        Kit.Set(element, "particle", Particle("Particle", go));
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
        Kit.Set(panel, "lblWeaponIcon", Kit.Sprite("sprWeaponIcon", weapon));
        Kit.Set(panel, "lblWeaponName", Kit.Label("lblWeaponName", weapon));
        Kit.Set(panel, "lblRewardCash", Kit.Label("lblRewardCash", Kit.Obj("RewardCash", go)));
        Kit.Set(panel, "lblRewardGold", Kit.Label("lblRewardGold", Kit.Obj("RewardGold", go)));
        Kit.Set(panel, "lblRewardXP", Kit.Label("lblRewardXP", Kit.Obj("RewardXP", go)));
        GameObject fight = Button("btnFight", go, panel.Play);
        Kit.Set(panel, "fightBtn", fight);
        Button("btnView", go, panel.View);
        Button("btnClose", go, panel.Close);
        Kit.Set(menu, "preBattlePanel", panel);

    }

    private static void BuildStore(GameObject root, MenuManager menu)
    {
        GameObject window = Kit.Obj("StoreWindow", root, false);
        window.AddComponent<UIPanel>();
        Kit.Tween<TweenAlpha>(window);
        Kit.Set(menu, "StoreWindow", window);

        GameObject storeGo = Kit.Obj("Store", window);
        storeGo.AddComponent<UIPanel>();
        TweenAlpha tweenGrid = Kit.Tween<TweenAlpha>(storeGo);
        UIStore store = storeGo.AddComponent<UIStore>();
        Kit.Set(store, "tweenGrid", tweenGrid);
        menu.MainStore = store;

        GameObject tabsGo = Kit.Obj("Tabs", storeGo);
        UITabManager tabs = tabsGo.AddComponent<UITabManager>();
        Tab("btnTabWeapons", tabsGo, "WEAPONS");
        Tab("btnTabItems", tabsGo, "ITEMS");
        Tab("btnTabBoosts", tabsGo, "BOOSTS");
        store.Tabs = tabs;
        Kit.Set(store, "tabs", tabs);

        // The list: a grid centred on one tile; a tapped tile is centred, and the store refreshes once centring settles.
        GameObject scroll = Kit.Obj("ScrollView", storeGo);
        scroll.AddComponent<UIScrollView>();
        GameObject grid = Kit.Obj("Grid", scroll);
        grid.AddComponent<UIGrid>();
        grid.AddComponent<UICenterOnChild>().onFinished += store.RecenterCompleted;
        GameObject tile = Tile("BaseItem", grid);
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
        store.btnUpgrade = StoreButton("btnUpgrade", buttons, TransactionType.UPGRADE, "lblPrice");
        store.btnBuyWithCash = StoreButton("btnBuyCash", buttons, TransactionType.BUY_WITH_CASH, "lblBuy", "lblPrice");
        store.btnBuyWithGold = StoreButton("btnBuyGold", buttons, TransactionType.BUY_WITH_GOLD, "lblBuy", "lblPrice");
        store.btnBuyWithGoldX5 = StoreButton("btnBuyGoldX5", buttons, TransactionType.BUY_WITH_GOLD_X5, "lblBuy", "lblPrice");
        store.btnBuyWithGoldX10 = StoreButton("btnBuyGoldX10", buttons, TransactionType.BUY_WITH_GOLD_X10, "lblBuy", "lblPrice");
        store.btnBuyAmmo = StoreButton("btnBuyAmmo", buttons, TransactionType.BUY_AMMO, "lblAmount", "lblPrice");

        // The 3-D models shown for the centred weapon: one per weapon ID, beside the turntable's Rotate transform.
        GameObject anchor = Kit.Obj("WeaponAnchor", window);
        foreach (BaseItem item in PredefinedWeapons.INVENTORY)
        {
            if (item is WeaponInfo)
            {
                Kit.Obj(item.ID, anchor, false);
            }
        }
        Kit.Set(store, "WeaponAnchor", anchor);
        Kit.Set(store, "Rotate", Kit.Obj("Rotate", anchor).transform);

        Button("btnCloseStore", window, menu.ShowHideStore);
    }

    private static UIIAPManager BuildCurrencyStore(GameObject root)
    {
        GameObject go = Kit.Obj("IAPStore", root);
        UIIAPManager iap = go.AddComponent<UIIAPManager>();
        GameObject panel = Kit.Obj("CurrencyStore", go, false);
        panel.AddComponent<UIPanel>();
        Kit.Tween<TweenAlpha>(panel);
        Kit.Set(iap, "childPanel", panel);
        Kit.Set(iap, "lblNotEnough", Kit.Label("lblNotEnough", panel));

        GameObject tabs = Kit.Obj("IAPTabs", panel);
        Kit.Set(iap, "tabMan", tabs.AddComponent<UITabManager>());
        Tab("btnTabGoldStore", tabs, "GOLD");
        Tab("btnTabCashStore", tabs, "CASH");

        GameObject scroll = Kit.Obj("IAPScrollView", panel);
        Kit.Set(iap, "scrlPanel", scroll.AddComponent<UIPanel>());
        Kit.Set(iap, "scrl", scroll.AddComponent<UIScrollView>());
        Kit.Set(iap, "alphaScrollView", Kit.Tween<TweenAlpha>(scroll));
        GameObject grid = Kit.Obj("IAPGrid", scroll);
        Kit.Set(iap, "grid", grid.AddComponent<UIGrid>());
        Kit.Set(iap, "baseGold", Pack("baseGold", grid));
        Kit.Set(iap, "baseCash", Pack("baseCash", grid));
        Button("btnCloseIAP", panel, iap.Close);

        GameObject wait = Kit.Obj("waitPopup", go, false);
        Kit.Label("lblWait", wait, PopupWindow.TITLE_WAIT);
        Kit.Set(iap, "waitPopup", wait);
        Kit.Set(iap, "btnCancelWaitPopup", Button("btnCancelWaitPopup", wait, iap.CancelWaitPopup, false));
        return iap;
    }

    private static GameObject BuildSettings(GameObject root)
    {
        GameObject go = Kit.Obj("SettingsWindow", root, false);
        Kit.Tween<TweenAlpha>(go);
        SettingsWindow window = go.AddComponent<SettingsWindow>();
        GameObject content = Kit.Obj("Settings", go);
        Kit.Set(window, "settingsWindow", content);
        Kit.Set(window, "autoBuy", Toggle("tglAutoBuyAmmo", content, window));
        Kit.Set(window, "playSFX", Toggle("tglSFX", content, window));
        Kit.Set(window, "playMusic", Toggle("tglMusic", content, window));
        Kit.Set(window, "shadows", Toggle("tglShadows", content, window));
        UISlider aim = Kit.Obj<UISlider>("sldAim", content);
        aim.gameObject.AddComponent<BoxCollider>();
        EventDelegate.Add(aim.onChange, window.OnSliderValue);
        Kit.Set(window, "aim", aim);
        GameObject save = Button("btnSave", content);
        EventDelegate.Add(save.GetComponent<UIButton>().onClick, () => window.Click(save));
        GameObject cancel = Button("btnCancel", content);
        EventDelegate.Add(cancel.GetComponent<UIButton>().onClick, () => window.Click(cancel));
        Button("btnAbout", content, window.ShowAboot);
        Button("btnSupport", content, window.ShowSupport);

        GameObject about = Kit.Obj("About", go, false);
        Kit.Set(window, "abootWindow", about);
        Kit.Set(window, "lblVersion", Kit.Label("lblVersion", about));
        Button("btnCloseAbout", about, window.HideAboot);
        return go;
    }

    private static UISpecialOfferPopup BuildOffer(GameObject root)
    {
        // The popup is its own container, so closing it also stops its countdown.
        GameObject container = Kit.Obj("SpecialOffer", root, false);
        UISpecialOfferPopup offer = container.AddComponent<UISpecialOfferPopup>();
        Kit.Set(offer, "container", container);
        foreach (string field in new[] { "lblTitle", "lblRibbonOff", "lblUSDPrice", "lblOfferEnd", "lblItemCash", "lblItemGold", "lblWeapon",
            "lblItemTop", "lblItemBottom", "lblItemBottom2", "lblItemBottom3", "lblItemBottom4" })
        {
            Kit.Set(offer, field, Kit.Label(field, container));
        }
        foreach (string field in new[] { "sprWeapon", "sprItemTop", "sprItemBottom", "sprItemBottom2", "sprItemBottom3", "sprItemBottom4" })
        {
            Kit.Set(offer, field, Kit.Sprite(field, container));
        }
        Kit.Set(offer, "effect", Particle("effect", container));
        Button("btnBuyOffer", container, offer.PurchaseOffer);
        Button("btnCloseOffer", container, offer.ClosePopup);
        return offer;
    }

    private static GameObject BuildRatePopup(GameObject root)
    {
        GameObject go = Kit.Obj("PopupRate", root, false);
        UIRatePopup rate = go.AddComponent<UIRatePopup>();
        Kit.Set(rate, "lblTitle", Kit.Label("lblTitle", go));
        Kit.Set(rate, "lblMessage", Kit.Label("lblMessage", go));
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
        popups.PopupUnlockSlot = Popup("PopupUnlockSlot", parent, true, "btnPositive", "btnNegative");
        popups.PopupConfirm = Popup("PopupConfirm", parent, true, "btnPositive", "btnNegative");
        popups.PopupExit = Popup("PopupExit", parent, true, "btnPositive", "btnNegative");

        popups.PopupEquip = Popup("PopupEquip", parent, false, "btnPositive", "btnNegative");
        GameObject weapons = Kit.Obj("WeaponsWindow", popups.PopupEquip.gameObject);
        Slot(weapons, 1, HUDSlot.WEAPON_FIRST);
        Slot(weapons, 2, HUDSlot.WEAPON_SECOND);
        Slot(weapons, 3, HUDSlot.MELEE_FIRST);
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
        Kit.Set(popups.PopupLevlReached, "scrollView", rewards);
        Kit.Set(popups.PopupLevlReached, "baseItem", Tile("RewardItem", grid));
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
            PopupButton(button, go, button == "btnNegative" ? PopupButtonType.CANCEL : PopupButtonType.OK, "lblText");
        }
        return window;
    }

    /// <summary>
    /// A plain NGUI button: its sprite, a collider, a UIButton and its onClick delegates.
    /// </summary>
    private static GameObject Button(string name, GameObject parent, EventDelegate.Callback onClick = null, bool active = true)
    {
        GameObject go = Kit.Button(name, parent, onClick, active);
        go.AddComponent<UISprite>().spriteName = "button";
        return go;
    }

    private static GameObject PopupButton(string name, GameObject parent, PopupButtonType type, string label, bool active = true)
    {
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
        GameObject locked = PopupButton("LockedSlot", go, PopupButtonType.UNLOCK_SLOT, "lblUnlock", false);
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
    /// A store or reward tile with the children UIStoreItem looks up.
    /// </summary>
    private static GameObject Tile(string name, GameObject parent)
    {
        GameObject go = Kit.Obj(name, parent);
        UISprite lockIcon = Kit.Sprite("lock", go, "lock");
        Kit.Label("lblRequiredLVL", lockIcon.gameObject);
        lockIcon.gameObject.SetActive(false);
        GameObject back = Kit.Sprite("Sprite", go, "tile").gameObject;
        Kit.Label("lblItemName", back);
        Kit.Label("lblAmount", back);
        Kit.Label("lblEquipped", back, "EQUIPPED").gameObject.SetActive(false);
        Kit.Label("lblUnlocked", back);
        UISprite ribbon = Kit.Sprite("sprRibbon", go, "ribbon");
        Kit.Label("lblNew", ribbon.gameObject);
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
            Kit.Label(label, go, label == "lblBuy" ? "BUY" : label == "lblEquip" ? "EQUIP" : label == "lblAmount" ? "AMMO" : "");
        }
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

    private static void Tab(string name, GameObject parent, string text)
    {
        GameObject go = Kit.Button(name, parent);
        go.AddComponent<UITab>();
        Kit.Sprite("Sprite 2", Kit.Sprite("Background", go, "tab").gameObject, "tab");
        Kit.Label("lblTab", go, text);
    }

    private static GameObject Pack(string name, GameObject parent)
    {
        GameObject go = Kit.Button(name, parent);
        go.AddComponent<UIIAPItem>();
        Kit.Label("lblName", go);
        Kit.Label("lblAmount", go);
        Kit.Label("lblPrice", go);
        Kit.Sprite("sprIcon", go);
        Kit.Label("lblRibbon", Kit.Sprite("sprRibbon", go, "ribbon").gameObject);
        return go;
    }

    private static UIToggle Toggle(string name, GameObject parent, SettingsWindow window)
    {
        UIToggle toggle = Kit.Obj<UIToggle>(name, parent);
        toggle.gameObject.AddComponent<BoxCollider>();
        Kit.Label("lblOn", Kit.Obj("On", toggle.gameObject, false), "ON");
        Kit.Label("lblOff", Kit.Obj("Off", toggle.gameObject), "OFF");
        EventDelegate.Add(toggle.onChange, window.SetToggleValue);
        return toggle;
    }

    private static UINotification Badge(GameObject button)
    {
        UISprite badge = Kit.Sprite("sprNotification", button, "badge");
        UINotification notification = Kit.Label("lblNotification", badge.gameObject).gameObject.AddComponent<UINotification>();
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
