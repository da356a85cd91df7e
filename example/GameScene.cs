using System.Collections.Generic;
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The Game scene, loaded on top of a level: the player, the HUD and the mission's managers.
/// </summary>
public static class GameScene
{
    public const string NAME = "Game";

    public static void Build()
    {
        // Prefabs the scene refers to (not under Resources).
        MoneyPickup cash;
        GameObject explosion, grenade, mine, hudText;
        using (EngineHost.BuildAssets())
        {
            cash = Kit.Obj<MoneyPickup>(SpawnPoolWrapper.PREFAB_CASH);
            cash.pickupSound = new AudioClip();
            Kit.Obj("Pivot", cash.gameObject);
            explosion = Kit.Obj<ParticleSystem>(SpawnPoolWrapper.PREFAB_EXPLOSION).gameObject;
            explosion.AddComponent<ExplodeRigidbody>();
            // Damage as the items' Value (frag_grenade 300, mine 200); radii and delays chosen (the
            // throw is not simulated, so the grenade's blast reaches the zombies coming at the player).
            grenade = Explosive(SpawnPoolWrapper.PREFAB_GRENADE, ExplosionObjectType.GRENADE, 300f, 10f, 2f);
            mine = Explosive(SpawnPoolWrapper.PREFAB_MINE, ExplosionObjectType.MINE, 200f, 3f, 0.5f);
            hudText = Kit.Obj<HUDText>("HUDText").gameObject;
        }

        Kit.Obj<MasterAudio>("MasterAudio");
        SettingsManager settings = Kit.Obj<SettingsManager>("SettingsManager");
        Kit.Obj<AdsManager>("AdsManager");
        // Stands in for the level when the scene is played alone in the editor; gone otherwise.
        Kit.Obj<DeleteOnSceneChange>("TestGround");

        GameObject pools = Kit.Obj<SpawnPoolWrapper>("PoolManager").gameObject;
        Pool(pools, SpawnPoolWrapper.PICKUPS, cash.gameObject);
        Pool(pools, SpawnPoolWrapper.PARTICLES, explosion);

        // The player: the kit on "FPS Player" (tagged Player, hit by the kill zones), its eye the
        // main camera holding the weapons, "!Unarmed" first.
        GameObject playerMain = Kit.Obj("!!!FPS Player Main");
        playerMain.transform.position = new Vector3(0f, 1f, 0f);
        GameObject player = Kit.Obj("FPS Player", playerMain);
        player.tag = "Player";
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<FPSPlayer>();
        player.AddComponent<InputControl>();
        PlayerManager playerManager = player.AddComponent<PlayerManager>();
        GameObject eye = Kit.Obj("Main Camera", player);
        eye.tag = "MainCamera";
        eye.transform.localPosition = new Vector3(0f, 0.6f, 0f);
        eye.AddComponent<Camera>();
        eye.AddComponent<SmoothMouseLook>();
        GameObject weapons = Kit.Obj<PlayerWeapons>("PlayerWeapons", eye).gameObject;
        WeaponBehavior unarmed = Kit.Obj<WeaponBehavior>("!Unarmed", weapons);
        unarmed.unarmed = true;
        playerManager.Unarmed = unarmed.gameObject;

        GameObject ui = Kit.Obj("UI Root");
        GameObject hud = Kit.Obj("HUD", ui);
        hud.AddComponent<UIPanel>();
        TweenAlpha tweenHud = Kit.Tween<TweenAlpha>(hud);
        Kit.Label("lblObjective", Kit.Obj("Objective", hud));
        Kit.Label("lblHealth", hud);
        Pulse(Kit.Label("lblCash", Kit.Sprite("sprCash", hud, "cash").gameObject, "0"));
        Kit.Label("lblWeapon", hud);
        Kit.Label("lblAmmo", hud);
        Kit.Sprite("sprWeapon", hud);
        Pulse(Kit.Label("lblKillStreak", hud));
        Kit.Label("lblStreak", hud, "KILL STREAK");
        HudButton("btnPause", hud, HUDSlot.NOT_EQUIPPED);
        HudButton("btnShoot", hud, HUDSlot.NOT_EQUIPPED);
        HudButton("btnReload", hud, HUDSlot.NOT_EQUIPPED);
        // The kit's weapon switch: InputControl reads it like shoot and reload and selects the next weapon.
        HudButton("btnSwitchWeapon", hud, HUDSlot.NOT_EQUIPPED);
        Kit.Obj<HUDText>("HUDText", HudButton("btnBuyAmmo", hud, HUDSlot.NOT_EQUIPPED));
        // The quick-bar slots: hidden by HUDButton.Init unless the slot holds an equipped item.
        ItemButton("btnItem1", hud, HUDSlot.ITEM_PRIMARY);
        ItemButton("btnItem2", hud, HUDSlot.ITEM_SECONDARY);
        Kit.Sprite("icon", HudButton("btnMelee", hud, HUDSlot.MELEE_FIRST));

        // Floating texts: the shared one first (HUDManager takes the first HUDText below it).
        HUDManager hudManager = Kit.Obj<HUDManager>("HUDManager", ui);
        Kit.Obj<HUDText>("HUDText", hudManager.gameObject);
        Kit.Set(hudManager, "headshot", Kit.Obj<HUDText>("HeadshotText", hudManager.gameObject));
        hudManager.HUDTextPrefab = hudText;
        hudManager.HealthBar = Kit.Sprite("HealthBar", hud).gameObject;

        GameManager game = Kit.Obj<GameManager>("GameManager");
        Kit.Set(game, "PlayerMain", playerMain);
        GameObject fader = Kit.Sprite("screenFader", ui).gameObject;
        fader.AddComponent<Fader>();
        Kit.Set(game, "screenFader", fader);
        game.tweenHUD = tweenHud;
        game.tweenMissionComplete = Banner("MissionComplete", ui);
        game.tweenMissionFailed = Banner("MissionFailed", ui);
        game.Grenade = grenade;
        game.Mine = mine;
        game.Prefabs = new List<GameObject>();
        game.DissolveShader = Shader.Find("Dissolve");
        game.DissolvePattern = new Texture2D(128, 128) { name = "DissolvePattern" };
        game.DissolveEmissionColor = Color.red;

        // The keyboard help: its button pauses the game and shows it; a tap on it hides it and resumes.
        GameObject help = Kit.Obj<UIKeyboardHelp>("KeyboardHelp", ui, false).gameObject;
        help.AddComponent<BoxCollider>();
        Kit.Label("lblKeyboardHelp", help, "WASD MOVE, MOUSE AIM, LMB SHOOT, R RELOAD");
        GameObject helpButton = Kit.Button("btnKeyboardHelp", hud, game.PauseKeyboardHelp);
        EventDelegate.Add(helpButton.GetComponent<UIButton>().onClick, () => help.SetActive(true));

        BuildPopups(Kit.Obj<PopupManager>("PopupManager", ui));
        Kit.Set(settings, "settingsWindow", Panels.SettingsWindow(ui));
        Panels.CurrencyStore(ui);

        GameObject tutorialPanel = Kit.Obj("TutorialPanel", ui);
        UITutorialManager tutorial = Kit.Obj<UITutorialManager>("UITutorialManager", ui);
        Kit.Set(tutorial, "panel", tutorialPanel);
        Kit.Set(tutorial, "lblMessage", Kit.Label("lblTutorialMessage", tutorialPanel));

        // Shown by GameManager.ExitToMainMenu while MainMenu loads.
        UILoadingPanel loading = Kit.Obj<UILoadingPanel>("LoadingPanel", ui);
        Kit.Tween<TweenAlpha>(loading.gameObject);
        GameObject screen = Kit.Obj("LoadingScreen", loading.gameObject, false);
        Kit.Set(loading, "texMissionImage", Kit.Obj<UITexture>("texMissionImage", screen));
        Kit.Label("lblLoading", screen, "LOADING...");
    }

    /// <summary>
    /// The pause menu, the failed screen (revive or exit), the exit confirmation, the notice and
    /// the results.
    /// </summary>
    static void BuildPopups(PopupManager popups)
    {
        popups.GamePaused = Window(popups, "GamePaused");
        GameButton("btnResume", popups.GamePaused);
        GameButton("btnSettings", popups.GamePaused);
        GameButton("btnExitToMenuFromPause", popups.GamePaused);

        popups.GameFailed = Window(popups, "GameFailed");
        Kit.Set(popups.GameFailed, "lblRevive", Kit.Label("lblRevive", GameButton("btnRevive", popups.GameFailed)));
        GameButton("btnExitToMenuFailed", popups.GameFailed);

        popups.PopupExit = Window(popups, "PopupExit", "lblTitle", "lblMessage");
        Choice("btnPositive", popups.PopupExit);
        Choice("btnNegative", popups.PopupExit);

        popups.PopupNotice = Window(popups, "PopupNotice", "lblTitle", "lblMessage");
        Choice("btnPositive", popups.PopupNotice);

        popups.PopupFinished = Window(popups, "PopupFinished", "lblTitle", "lblMission",
            "lblMoneyFound", "lblGoldReward", "lblMissionReward", "lblXpReward", "lblZombies");
        // The scene's title; a failed mission replaces it.
        Kit.Find<UILabel>(popups.PopupFinished.gameObject, "lblTitle").text = "MISSION COMPLETE";
        // A tap on the window skips the count-up.
        popups.PopupFinished.gameObject.AddComponent<BoxCollider>();
        Kit.Set(popups.PopupFinished, "btnComplete", GameButton("btnComplete", popups.PopupFinished).GetComponent<UIWidget>());
    }



    static GameObject HudButton(string name, GameObject parent, HUDSlot type)
    {
        GameObject button = Kit.Button(name, parent);
        button.AddComponent<UISprite>();
        button.AddComponent<HUDButton>().HudButtonType = type;
        return button;
    }

    /// <summary>
    /// An item slot: its icon and the owned count (the first label below the button).
    /// </summary>
    static void ItemButton(string name, GameObject parent, HUDSlot slot)
    {
        GameObject button = HudButton(name, parent, slot);
        Kit.Sprite("icon", button);
        Kit.Label("lblOwned", button);
    }

    /// <summary>
    /// A label that pulses when the code plays its TweenScale.
    /// </summary>
    static void Pulse(UILabel label)
    {
        TweenScale tween = Kit.Tween<TweenScale>(label.gameObject);
        tween.from = new Vector3(1.5f, 1.5f, 1f);
        tween.duration = 0.3f;
    }

    /// <summary>
    /// A mission-end title the code fades in.
    /// </summary>
    static TweenAlpha Banner(string name, GameObject parent)
    {
        GameObject banner = Kit.Obj(name, parent);
        banner.AddComponent<UIPanel>().alpha = 0f;
        return Kit.Tween<TweenAlpha>(banner);
    }

    /// <summary>
    /// A hidden popup window (it fades in with its TweenAlpha) with its labels; each label is the
    /// window's serialized field of the same name.
    /// </summary>
    static PopupWindow Window(PopupManager popups, string name, params string[] labels)
    {
        PopupWindow window = Kit.Obj<PopupWindow>(name, popups.gameObject, false);
        Kit.Tween<TweenAlpha>(window.gameObject);
        foreach (string label in labels)
        {
            Kit.Set(window, label, Kit.Label(label, window.gameObject));
        }
        return window;
    }

    /// <summary>
    /// A button GameOnClick dispatches by its name.
    /// </summary>
    static GameObject GameButton(string name, PopupWindow window)
    {
        GameObject button = Kit.Button(name, window.gameObject);
        button.AddComponent<UISprite>();
        button.AddComponent<GameOnClick>();
        return button;
    }

    /// <summary>
    /// A popup's positive/negative button; the window gives it its role and caption.
    /// </summary>
    static void Choice(string name, PopupWindow window)
    {
        GameObject button = Kit.Button(name, window.gameObject);
        button.AddComponent<PopupButton>();
        Kit.Label("lblCaption", button);
    }



    static GameObject Explosive(string name, ExplosionObjectType type, float damage, float radius, float delay)
    {
        ExplodingObject explosive = Kit.Obj<ExplodingObject>(name);
        explosive.ObjectType = type;
        explosive.Damage = damage;
        explosive.TriggerRadius = radius;
        explosive.DetonateDelay = delay;
        explosive.DespawnDelay = 2f;
        explosive.gameObject.AddComponent<MeshRenderer>();
        explosive.gameObject.AddComponent<SphereCollider>();
        explosive.gameObject.AddComponent<Rigidbody>();
        Kit.Obj<ParticleSystem>("Trail", explosive.gameObject);
        return explosive.gameObject;
    }

    /// <summary>
    /// A pool with one prefab, four of it made in advance.
    /// </summary>
    static void Pool(GameObject parent, string name, GameObject prefab)
    {
        SpawnPool pool = Kit.Obj<SpawnPool>(name, parent);
        pool.poolName = name;
        pool.CreatePrefabPool(new PrefabPool(prefab.transform) { preloadAmount = 4 });
    }
}
