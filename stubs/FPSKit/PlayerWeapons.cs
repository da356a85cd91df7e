// Stand-in for the PlayerWeapons of this project's modified first-person kit (Realistic FPS Prefab): the weapon order
// (index 0 = unarmed), the current weapon and switching between them (SetWeapon, and SelectNextWeapon for the kit's
// weapon-switch button).
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
    public GameObject[] weaponOrder = new GameObject[0];
    public int currentWeapon;

    public WeaponBehavior CurrentWeaponBehaviorComponent
    {
        get
        {
            if (weaponOrder == null || currentWeapon < 0 || currentWeapon >= weaponOrder.Length) return null;
            var w = weaponOrder[currentWeapon];
            return w ? w.GetComponent<WeaponBehavior>() : null;
        }
    }

    // Prepares the weapons the game just put in weaponOrder: only the current one stays active.
    public void Init()
    {
        if (weaponOrder == null) weaponOrder = new GameObject[0];
        if (currentWeapon < 0 || currentWeapon >= weaponOrder.Length) currentWeapon = 0;
        for (int i = 0; i < weaponOrder.Length; i++)
            if (weaponOrder[i]) weaponOrder[i].SetActive(i == currentWeapon);
    }

    // Makes weaponOrder[index] the only active weapon and shows its ammo; an index outside the order is ignored.
    public void SetWeapon(int index)
    {
        if (weaponOrder == null || index < 0 || index >= weaponOrder.Length || !weaponOrder[index]) return;
        for (int i = 0; i < weaponOrder.Length; i++)
            if (i != index && weaponOrder[i]) weaponOrder[i].SetActive(false);
        weaponOrder[index].SetActive(true);
        currentWeapon = index;
        var wb = CurrentWeaponBehaviorComponent;
        if (wb) wb.SendAmmoHooks();
    }

    // The kit's "next weapon": the first weapon of weaponOrder after the current one, wrapping around and skipping the
    // empty hands at index 0 (and empty entries). With no other weapon the current one stays and nothing is sent.
    public bool SelectNextWeapon()
    {
        if (weaponOrder == null) return false;
        int count = weaponOrder.Length;
        int from = currentWeapon >= 0 && currentWeapon < count ? currentWeapon : 0;
        for (int step = 1; step < count; step++)
        {
            int index = (from + step) % count;
            if (index == 0 || !weaponOrder[index]) continue;
            SetWeapon(index);
            return true;
        }
        return false;
    }
}
