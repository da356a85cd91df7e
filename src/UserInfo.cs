/*
 * Keeps the player's profile in memory: the constructor reads every value from SaveManager keys
 * and the inventory from ItemManager's DATA slot, and SaveInstanceToDisk writes them back under
 * the same keys. Coins, XP and level change only through the class's methods, while callers set
 * MissionsCompleted and the career totals directly. Inventory edits look up entries by ID in the
 * profile's own list. Callers add XP first and then call CheckNextLevelUp, which raises the level
 * and sets Is_LVL_UP; the flag stays set until SetIsLevelUp clears it.
 */
using System.Collections.Generic;
using Achievements;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The player's profile: coins, level, career totals, inventory and achievements. A new instance
/// loads the saved profile (the starting one on the first run); changes stay in memory until
/// SaveInstanceToDisk.
/// </summary>
public class UserInfo
{
    /// <summary>
    /// The constructor reads each key and SaveInstanceToDisk writes it, so renaming a key hides the
    /// value already saved under the old name.
    /// </summary>
    private const string KEY_CASH = "user_cash";
    private const string KEY_GOLD = "user_gold";
    private const string KEY_LVL = "user_lvl";
    private const string KEY_XP = "user_xp";
    private const string KEY_NEXT_LVL = "user_next_lvl";
    private const string KEY_MISSIONS = "user_missions";
    private const string KEY_KILLS = "user_kills";
    private const string KEY_HEADSHOTS = "user_headshots";
    private const string KEY_CASH_EARNED = "user_cash_earned";
    private const string KEY_LAST_WEAPON = "user_last_weapon";
    private const string KEY_LVL_UP = "user_lvl_up";
    private const string KEY_STATS_MODIFIED = "user_stats_modified";

    // Starting values and the level curve are not in the scripts. A new profile can pay for the
    // tutorial's purchases (AS VAL for 5,000 cash and its ammo, a Frag Grenade for 5 gold) once the
    // first tutorial mission has paid its reward.
    private const int START_CASH = 5000;
    private const int START_GOLD = 5;
    /// <summary>
    /// Also the first threshold, so a new profile needs 1,000 XP to reach level 2; after that each
    /// threshold is LVL * 1,000.
    /// </summary>
    private const int XP_PER_LVL = 1000;
    private const int CASH_REWARD_PER_LVL = 500;
    private const int GOLD_REWARD = 5;
    private const float MAX_HEALTH = 100f;

    public UserInfo()
    {
        Inventory = ItemManager.LoadInventory(SaveTo.DATA);
        // An empty saved inventory counts as a first run just like a missing one, so the
        // predefined inventory replaces it.
        if (Inventory == null || Inventory.Count == 0)
        {
            // First run: the saved copy starts as the predefined inventory and is read back, so
            // the profile never edits the shared PredefinedWeapons entries.
            ItemManager.SaveInventory(SaveTo.DATA, ItemManager.LoadInventory(SaveTo.INVENTORY));
            Inventory = ItemManager.LoadInventory(SaveTo.DATA);
        }

        // The second argument of each read is the value the starting profile gets.
        Cash = SaveManager.GetInt(KEY_CASH, START_CASH);
        Geld = SaveManager.GetInt(KEY_GOLD, START_GOLD);
        LVL = SaveManager.GetInt(KEY_LVL, 1);
        XP = SaveManager.GetInt(KEY_XP, 0);
        NextLVLUp = SaveManager.GetInt(KEY_NEXT_LVL, XP_PER_LVL);
        MissionsCompleted = SaveManager.GetInt(KEY_MISSIONS, 0);
        TotalKills = SaveManager.GetInt(KEY_KILLS, 0);
        TotalHeadshots = SaveManager.GetInt(KEY_HEADSHOTS, 0);
        TotalCashEarned = SaveManager.GetInt(KEY_CASH_EARNED, 0);
        LastWeapon = SaveManager.GetInt(KEY_LAST_WEAPON, 0);
        Is_LVL_UP = SaveManager.GetBool(KEY_LVL_UP, false);
        IsPlayerStatsModified = SaveManager.GetBool(KEY_STATS_MODIFIED, false);

        // New daily challenges are generated only when NeedToGenerateNewChallenges returns true.
        AchievementMan = new AchievementManager();
        if (AchievementMan.NeedToGenerateNewChallenges())
        {
            AchievementMan.GenerateNewDailyChallenges();
        }
    }

    public List<BaseItem> Inventory { get; private set; }
    public AchievementManager AchievementMan { get; private set; }

    public ObscuredInt Cash { get; private set; }
    public ObscuredInt Geld { get; private set; }
    public ObscuredInt LVL { get; private set; }
    public ObscuredInt XP { get; private set; }
    public ObscuredInt NextLVLUp { get; private set; }
    public ObscuredInt MissionsCompleted { get; set; }
    public ObscuredInt TotalKills { get; set; }
    public ObscuredInt TotalHeadshots { get; set; }
    public ObscuredInt TotalCashEarned { get; set; }
    public int LastWeapon { get; private set; }
    public bool Is_LVL_UP { get; private set; }
    public bool IsPlayerStatsModified { get; private set; }

    public float Health
    {
        // Health is a fixed 100; it is neither stored nor saved.
        get { return MAX_HEALTH; }
    }

    /// <summary>
    /// The extra slots stay locked until PopupButton saves their unlock flag; the others are open.
    /// </summary>
    public static bool IsSlotUnlocked(HUDSlot slot)
    {
        // Only these three slots depend on a saved flag; any other slot value counts as unlocked.
        switch (slot)
        {
            case HUDSlot.WEAPON_SECOND:
                return SaveManager.GetBool("unl_weap_slot", false);
            case HUDSlot.BOOST_SECOND:
                return SaveManager.GetBool("unl_boost_slot", false);
            case HUDSlot.BOOST_THIRD:
                return SaveManager.GetBool("unl_boost_slot_2", false);
            default:
                return true;
        }
    }

    public void SaveInstanceToDisk(bool log = true)
    {
        // Writes every field, the inventory and the achievements in one call; the log argument
        // only controls the Debug.Log line.
        SaveManager.SetInt(KEY_CASH, Cash);
        SaveManager.SetInt(KEY_GOLD, Geld);
        SaveManager.SetInt(KEY_LVL, LVL);
        SaveManager.SetInt(KEY_XP, XP);
        SaveManager.SetInt(KEY_NEXT_LVL, NextLVLUp);
        SaveManager.SetInt(KEY_MISSIONS, MissionsCompleted);
        SaveManager.SetInt(KEY_KILLS, TotalKills);
        SaveManager.SetInt(KEY_HEADSHOTS, TotalHeadshots);
        SaveManager.SetInt(KEY_CASH_EARNED, TotalCashEarned);
        SaveManager.SetInt(KEY_LAST_WEAPON, LastWeapon);
        SaveManager.SetBool(KEY_LVL_UP, Is_LVL_UP);
        SaveManager.SetBool(KEY_STATS_MODIFIED, IsPlayerStatsModified);
        ItemManager.SaveInventory(SaveTo.DATA, Inventory);
        AchievementMan.SaveInstance();
        if (log)
        {
            Debug.Log("Profile saved: cash " + Cash + ", gold " + Geld + ", LVL " + LVL + ", XP " + XP + "/" + NextLVLUp);
        }
    }

    /// <summary>
    /// Only checks the balance; every caller subtracts the price itself.
    /// </summary>
    public bool CheckTransaction(CoinType coin, int price)
    {
        // The comparison is >=, so with Geld 5 a gold price of 5 passes and a price of 6 fails.
        return (coin == CoinType.GOLD ? Geld : Cash) >= price;
    }

    public void AddCoinToInstance(CoinType coin, int amount)
    {
        if (coin == CoinType.GOLD)
        {
            // Takes negative amounts as well, which is how SubtractCoinFromInstance lowers a
            // balance; no lower bound is applied.
            Geld += amount;
        }
        else
        {
            Cash += amount;
        }
    }

    public void SubtractCoinFromInstance(CoinType coin, int amount)
    {
        AddCoinToInstance(coin, -amount);
    }

    public void AddStatToInstance(UserStat stat, int amount)
    {
        // Any stat other than XP is ignored. The level is not checked here, so CheckNextLevelUp
        // has to be called afterwards.
        if (stat == UserStat.XP)
        {
            XP += amount;
        }
    }

    /// <summary>
    /// Each threshold passed raises the level, keeps the remaining XP and sets the next threshold.
    /// </summary>
    public void CheckNextLevelUp()
    {
        // Example: LVL 1, XP 2,500, NextLVLUp 1,000. The first pass leaves XP at 1,500, LVL at 2
        // and NextLVLUp at 2,000. Since 1,500 < 2,000, the loop then stops.
        while (XP >= NextLVLUp)
        {
            XP -= NextLVLUp;
            LVL++;
            NextLVLUp = LVL * XP_PER_LVL;
            Is_LVL_UP = true;
        }
    }

    public void SetIsLevelUp(bool isLevelUp)
    {
        Is_LVL_UP = isLevelUp;
    }

    public void SetPlayerStatsModified(bool modified)
    {
        IsPlayerStatsModified = modified;
    }

    public int GetCashReward()
    {
        // The cash reward grows with level; at LVL 3 it is 1,500.
        return LVL * CASH_REWARD_PER_LVL;
    }

    public int GetGoldReward()
    {
        return GOLD_REWARD;
    }

    /// <summary>
    /// Pickup IDs given one unit each on a level-up.
    /// </summary>
    public List<string> GetItemRewards()
    {
        return new List<string> { "health_kit", "frag_grenade" };
    }

    public float ToFloatProportion(float part, float whole)
    {
        // Returns 0 instead of dividing by zero, so (3, 0) gives 0 and (3, 4) gives 0.75.
        return whole == 0 ? 0f : part / whole;
    }

    public void SetLastWeapon(int index)
    {
        LastWeapon = index;
    }

    public void UpdateItem(string itemID, ItemOperation operation)
    {
        // Takes the first entry with that ID. An unknown ID is logged and nothing changes.
        BaseItem item = Inventory.Find(el => el.ID == itemID);
        if (item == null)
        {
            Debug.LogError("UpdateItem: item not found in inventory: " + itemID);
            return;
        }

        WeaponInfo weapon = item as WeaponInfo;
        PickupInfo pickup = item as PickupInfo;
        // The operation type decides whether the weapon or the pickup cast is used.
        switch (operation.Type)
        {
            case ItemOperationType.INCREMENT_PICKUP_OWNED:
                pickup.OwnedAmount += operation.Amount;
                break;
            case ItemOperationType.DECREMENT_PICKUP_OWNED:
                // The amount owned is clamped at zero, so owning 2 and removing 5 leaves 0.
                pickup.OwnedAmount = Mathf.Max(0, pickup.OwnedAmount - operation.Amount);
                break;
            case ItemOperationType.INCREMENT_AMMO:
                weapon.Ammo += operation.Amount;
                break;
            case ItemOperationType.INCREMENT_UPGRADED_RANK:
                // The upgrade rank and the next required level apply to either kind, using the
                // weapon when that cast succeeded.
                if (weapon != null) weapon.CurrentUpgradeRank += operation.Amount;
                else pickup.CurrentUpgradeRank += operation.Amount;
                break;
            case ItemOperationType.SET_DMG:
                weapon.Damage = operation.Amount;
                break;
            case ItemOperationType.SET_PICKUP_VALUE:
                pickup.Value = operation.Amount;
                break;
            case ItemOperationType.SET_NEXT_UPGRADE_REQ_LVL:
                if (weapon != null) weapon.NextUpgradeRequiredLVL = operation.Amount;
                else pickup.NextUpgradeRequiredLVL = operation.Amount;
                break;
            case ItemOperationType.SET_RECENTLY_UNLOCKED:
                item.IsRecentlyUnlocked = operation.Flag;
                break;
        }
    }

    public void EquipItem(BaseItem item, HUDSlot slot)
    {
        // Marks the inventory's own entry. Another item already in that slot is not cleared, so
        // GetEquippedBySlot returns the first equipped match in list order.
        BaseItem owned = FindOwned(item);
        owned.IsEquipped = true;
        owned.EquipSlot = slot;
    }

    public void UnequipItem(BaseItem item)
    {
        BaseItem owned = FindOwned(item);
        owned.IsEquipped = false;
        // Resetting the slot to NOT_EQUIPPED along with the flag keeps GetEquippedBySlot from
        // finding the item.
        owned.EquipSlot = HUDSlot.NOT_EQUIPPED;
    }

    public BaseItem GetEquippedBySlot(HUDSlot slot)
    {
        return Inventory.Find(el => el.IsEquipped && el.EquipSlot == slot);
    }

    public void SetItemSlot(string itemID, HUDSlot slot)
    {
        // Changes only the slot and not IsEquipped. An unknown ID is ignored without a log.
        BaseItem item = Inventory.Find(el => el.ID == itemID);
        if (item != null)
        {
            item.EquipSlot = slot;
        }
    }

    /// <summary>
    /// The store may hold an item of an earlier profile instance; the entry of this inventory with
    /// the same ID is the one changed.
    /// </summary>
    private BaseItem FindOwned(BaseItem item)
    {
        // When no entry has that ID, the passed item itself is changed and the inventory stays as
        // it was.
        return Inventory.Find(el => el.ID == item.ID) ?? item;
    }
}
