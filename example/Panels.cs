/*
 * Builds the currency store and the settings window in code, as GameObject trees under a given
 * root. Each built part is handed to the store's UIIAPManager or to the SettingsWindow component
 * through Kit.Set under a field name. CurrencyStore and SettingsWindow are the entry points.
 * Button, Tab, Pack and Toggle build the repeated shapes they use, each adding its own sprites,
 * labels and components on top of Kit's objects.
 */
using UnityEngine;

/// <summary>
/// The panels both the menu and the mission hold: the currency store and the settings window, and
/// the NGUI shapes they are made of.
/// </summary>
public static class Panels
{
    /// <summary>
    /// Returns the manager. The wait popup is a child of the root object beside the store panel,
    /// not inside it.
    /// </summary>
    public static UIIAPManager CurrencyStore(GameObject root)
    {
        GameObject go = Kit.Obj("IAPStore", root);
        go.AddComponent<UIIAPInitalizer>();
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
        // baseGold and baseCash are two Pack items built inside the grid, each handed to the
        // manager under its own field name.
        Kit.Set(iap, "baseGold", Pack("baseGold", grid));
        Kit.Set(iap, "baseCash", Pack("baseCash", grid));
        Button("btnCloseIAP", panel, iap.Close);

        GameObject wait = Kit.Obj("waitPopup", go, false);
        Kit.Label("lblWait", wait, PopupWindow.TITLE_WAIT);
        Kit.Set(iap, "waitPopup", wait);
        // This button is built with active passed as false, and its returned GameObject goes to
        // the manager as btnCancelWaitPopup.
        Kit.Set(iap, "btnCancelWaitPopup", Button("btnCancelWaitPopup", wait, iap.CancelWaitPopup, false));
        return iap;
    }

    public static GameObject SettingsWindow(GameObject root)
    {
        // Returns the outer object, which holds the SettingsWindow component. The "Settings"
        // content and the "About" panel are siblings under it.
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
        // The slider gets its own BoxCollider, and its onChange goes to OnSliderValue, just as
        // Toggle wires each toggle to SetToggleValue.
        EventDelegate.Add(aim.onChange, window.OnSliderValue);
        Kit.Set(window, "aim", aim);
        // Save and cancel are built with no callback and wired afterwards, because window.Click
        // takes the button's own GameObject. That object exists only once Button returns, and the
        // lambdas capture it.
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

    /// <summary>
    /// A plain NGUI button: its sprite, a collider, a UIButton and its onClick delegates.
    /// </summary>
    public static GameObject Button(string name, GameObject parent, EventDelegate.Callback onClick = null, bool active = true)
    {
        GameObject go = Kit.Button(name, parent, onClick, active);
        // On top of Kit.Button, the only addition is a UISprite using the sprite name "button".
        go.AddComponent<UISprite>().spriteName = "button";
        return go;
    }

    public static void Tab(string name, GameObject parent, string text)
    {
        GameObject go = Kit.Button(name, parent);
        go.AddComponent<UITab>();
        // The "Sprite 2" sprite is nested inside the "Background" sprite, and both use the sprite
        // name "tab".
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
        // The ribbon label is a child of the sprRibbon sprite, not of the item itself.
        Kit.Label("lblRibbon", Kit.Sprite("sprRibbon", go, "ribbon").gameObject);
        return go;
    }

    private static UIToggle Toggle(string name, GameObject parent, SettingsWindow window)
    {
        UIToggle toggle = Kit.Obj<UIToggle>(name, parent);
        toggle.gameObject.AddComponent<BoxCollider>();
        // The "On" child is made with false passed to Kit.Obj, while the "Off" child below is made
        // without it. Each gets its own label.
        Kit.Label("lblOn", Kit.Obj("On", toggle.gameObject, false), "ON");
        Kit.Label("lblOff", Kit.Obj("Off", toggle.gameObject), "OFF");
        // Every toggle built here reports to the same window.SetToggleValue.
        EventDelegate.Add(toggle.onChange, window.SetToggleValue);
        return toggle;
    }
}
