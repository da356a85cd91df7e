// Stand-in for the InputControl of this project's modified first-person kit (Realistic FPS Prefab): reads the HUD's
// shoot, reload and weapon-switch buttons (their IsPressed member, by name) each frame and drives the current weapon,
// except while Time.timeScale is 0; a press of the switch button selects the next weapon once (PlayerWeapons.SelectNextWeapon).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class InputControl : MonoBehaviour
{
    public const string BTN_SHOOT = "btnShoot";
    public const string BTN_RELOAD = "btnReload";
    public const string BTN_SWITCH_WEAPON = "btnSwitchWeapon";

    public bool FreezeBuyAmmo;

    static readonly Dictionary<Type, Func<object, bool>> pressedReaders = new Dictionary<Type, Func<object, bool>>();
    PlayerWeapons playerWeapons;
    bool switchHeld;

    void Update()
    {
        bool firePressed = IsButtonPressed(BTN_SHOOT);
        bool reloadPressed = IsButtonPressed(BTN_RELOAD);
        bool wasSwitchHeld = switchHeld;
        switchHeld = IsButtonPressed(BTN_SWITCH_WEAPON);
        bool selectNext = switchHeld && !wasSwitchHeld;
        // A switch pressed while time is stopped is spent then, not on resuming.
        if (Time.timeScale == 0f || !firePressed && !reloadPressed && !selectNext) return;

        if (!playerWeapons) playerWeapons = GetComponentInChildren<PlayerWeapons>() ?? FindObjectOfType<PlayerWeapons>();
        if (!playerWeapons) return;
        // The switch comes first: the game's PlayerManager.LateUpdate then shows the weapon selected this frame.
        if (selectNext) playerWeapons.SelectNextWeapon();
        var weapon = playerWeapons.CurrentWeaponBehaviorComponent;
        if (!weapon) return;
        if (reloadPressed) weapon.Reload();
        if (firePressed) weapon.Fire();
    }

    // A button is pressed when a component on the active object of that name has a bool IsPressed that is true.
    static bool IsButtonPressed(string name)
    {
        var button = GameObject.Find(name);
        if (!button) return false;
        foreach (var c in button.GetComponents<Component>())
        {
            var read = PressedReader(c.GetType());
            if (read != null && read(c)) return true;
        }
        return false;
    }

    static Func<object, bool> PressedReader(Type type)
    {
        if (pressedReaders.TryGetValue(type, out var read)) return read;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        var p = type.GetProperty("IsPressed", flags);
        var f = type.GetField("IsPressed", flags);
        if (p != null && p.PropertyType == typeof(bool) && p.GetIndexParameters().Length == 0) read = o => (bool)p.GetValue(o);
        else if (f != null && f.FieldType == typeof(bool)) read = o => (bool)f.GetValue(o);
        pressedReaders[type] = read;
        return read;
    }
}
