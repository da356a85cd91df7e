// Stand-in for the PlayerWeapons of this project's modified first-person kit (Realistic FPS Prefab): the weapon order
// (index 0 = unarmed), the current weapon and switching between them.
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
}
