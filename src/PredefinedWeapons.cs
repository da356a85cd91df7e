using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static catalogue of every weapon and pickup, with lookup helpers over it. Entries are shared
/// instances, so changing one (owned amount, rank, equip state) changes it for every reader of
/// INVENTORY.
/// </summary>
public static class PredefinedWeapons
{
    /// <summary>
    /// Upgrade rank preset. Only UPGRADE_RANK_HIGH is referenced in this file; LOW and MED are kept
    /// beside it as the matching presets.
    /// </summary>
    public const int UPGRADE_RANK_LOW = 3;
    public const int UPGRADE_RANK_MED = 7;
    /// <summary>
    /// Ten. It is the MaxUpgradeRank of every boost pickup here, and it also supplies the value of
    /// a few other numeric fields below. Changing it changes all of those at once, not only ranks.
    /// </summary>
    public const int UPGRADE_RANK_HIGH = 10;

    /// <summary>
    /// The readonly modifier only fixes the reference: entries can still be added, removed or
    /// edited at runtime. Entries are found by ID, so each ID must be unique. If two entries share
    /// an ID, List.Find returns the earlier one and the later one is never found. Order matters
    /// only for that tie and for anything that walks the list in order.
    /// </summary>
    public static readonly List<BaseItem> INVENTORY = new List<BaseItem>
    {
        new WeaponInfo
        {
            // Field notes for every entry. Weapons start with rank 0. If each upgrade costs the
            // past price times UpgradeMultiplier, as the field comments state, this pistol's four
            // upgrades cost 9000, 10800, 12960 and 15552, for 48312 in total. Melee weapons set
            // Ammo, AmmoBuyAmount and AmmoBuyPrice to 0. Only this pistol (WEAPON_FIRST) and the
            // medkit (ITEM_PRIMARY, two owned) start equipped; every other entry starts
            // NOT_EQUIPPED. Locked weapons carry both a cash and a gold unlock price plus a level
            // requirement. The one-time-purchase boosts set only PriceGold, so their five and ten
            // pack prices keep the type's default. SpriteSizeX and SpriteSizeY are the icon's
            // pixel size for HUD drawing and must match the icon named by Icon.
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 4, //maximum rank
            UpgradePrice = 9000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 0, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 0, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 0, //level required to unlock weapon
            Damage = 60, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 100, //ammo magazine size
            AmmoBuyAmount = 20, //how many ammo can be bought at once
            AmmoBuyPrice = 20, //price to buy
            ReloadTime = 2.35f, //weapons reload time
            ReloadAnimSpeed = 1.1f, //how quick should reload anim be
            FireRate = 0.097f, //weapon firerate
            Accuracy = 0.035f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "Baretta92",
            Icon = "baretta92",
            Name = "Baretta 92",
            Description = "Used to be weapon used by cops to shoot people. Now used to shoot undead",
            IsLocked = false,
            IsEquipped = true,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.WEAPON_FIRST, //primary weapon slot
            SpriteSizeX = 134,	//icon width for drawing the hud
            SpriteSizeY = 100	//icon height for drawing the hud
        },
new PickupInfo
        {
            Type = PickupType.GRENADE, //pickup type
            IsUpgradable = false,
            CurrentUpgradeRank = 0, //when upgrade you get better value of pickup
            MaxUpgradeRank = 3, //how many upgrades
            UpgradePrice = 5000, //price to upgrade
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            Value = 300, //i.e 25 for health medkit, 200 for landmine
            PriceCash = 0,
            PriceGold = 5,
            PriceGoldX5 = 20,	//if you can buy pickup in package of 5 at a time
            PriceGoldX10 = 40,
            OwnedAmount = 0, //how many owned
            IsBoost = false, //if boost, amount is always 1, timed pickup
            IsOneTimePurchase = false,
            ID = "frag_grenade",
            Icon = "grenade2",
            Name = "Frag Grenade",
            Description = "Instantly blow up everything.",
            IsLocked = false,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //extra hud slot in level (Q, E and others)
            SpriteSizeX = 79, //icon width for drawing the hud
            SpriteSizeY = 96	//icon height for drawing the hud
        },
new PickupInfo
        {
            Type = PickupType.HEALTH, //pickup type
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //when upgrade you get better value of pickup
            MaxUpgradeRank = 5, //how many upgrades
            UpgradePrice = 150000, //price to upgrade
            UpgradeMultiplier = 1.5, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            Value = 25, //i.e 25 for health medkit, 200 for landmine
            PriceCash = 0,
            PriceGold = 5,
            PriceGoldX5 = 20,	//if you can buy pickup in package of 5 at a time
            PriceGoldX10 = 40,
            OwnedAmount = 2, //how many owned
            IsBoost = false, //if boost, amount is always 1, timed pickup
            IsOneTimePurchase = false,
            ID = "health_kit",
            Icon = "medkit",
            Name = "Medkit",
            Description = "Instantly heals you up.",
            IsLocked = false,
            IsEquipped = true,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.ITEM_PRIMARY, //extra hud slot in level (Q, E and others)
            SpriteSizeX = 102, //icon width for drawing the hud
            SpriteSizeY = 96	//icon height for drawing the hud
        },
        
        new WeaponInfo
        {
            IsMelee = true, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 3, //maximum rank
            UpgradePrice = 50000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 0, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 0, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 0, //level required to unlock weapon
            Damage = 60, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 0, //ammo magazine size
            AmmoBuyAmount = 0, //how many ammo can be bought at once
            AmmoBuyPrice = 0, //price to buy
            ReloadTime = 2.35f, //weapons reload time
            ReloadAnimSpeed = 1.0f, //how quick should reload anim be
            FireRate = 0.575f, //weapon firerate
            Accuracy = 0.04f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "Kabar",
            Icon = "kabar",
            Name = "Kabar Knife",
            Description = "Recommended use: cutting raw meat",
            IsLocked = false,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 173,	//icon width for drawing the hud
            SpriteSizeY = 51	//icon height for drawing the hud
        },
new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 6, //maximum rank
            UpgradePrice = 30000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 5000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 0, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 1, //level required to unlock weapon
            Damage = 40, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 90, //ammo magazine size
            AmmoBuyAmount = 50, //how many ammo can be bought at once
            AmmoBuyPrice = 200, //price to buy
            ReloadTime = 2.5f, //weapons reload time
            ReloadAnimSpeed = 1.25f, //how quick should reload anim be
            FireRate = 0.101f, //weapon firerate
            Accuracy = 0.02f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "AS_VAL",
            Icon = "as_val",
            Name = "AS VAL",
            Description = "Quick, silent and deadly",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 172,	//icon width for drawing the hud
            SpriteSizeY = 53	//icon height for drawing the hud
        },
new PickupInfo
        {
            Type = PickupType.MINE, //pickup type
            IsUpgradable = false,
            CurrentUpgradeRank = 0, //when upgrade you get better value of pickup
            MaxUpgradeRank = 3, //how many upgrades
            UpgradePrice = 70000, //price to upgrade
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            Value = 200, //i.e 25 for health medkit, 200 for landmine
            PriceCash = 0,
            PriceGold = 6,
            PriceGoldX5 = 20,	//if you can buy pickup in package of 5 at a time
            PriceGoldX10 = 40,
            OwnedAmount = 0, //how many owned
            IsBoost = false, //if boost, amount is always 1, timed pickup
            IsOneTimePurchase = false,
            ID = "mine",
            Icon = "landmine",
            Name = "Landmine TM-35",
            Description = "Just put it on the ground and wait for zombies to come near.",
            IsLocked = false,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //extra hud slot in level (Q, E and others)
            SpriteSizeX = 112, //icon width for drawing the hud
            SpriteSizeY = 92	//icon height for drawing the hud
        },
new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 3, //maximum rank
            UpgradePrice = 450000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 2000000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 3500, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 35, //level required to unlock weapon
            Damage = 400, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 90, //ammo magazine size
            AmmoBuyAmount = 30, //how many ammo can be bought at once
            AmmoBuyPrice = 2000, //price to buy
            ReloadTime = 2.35f, //weapons reload time
            ReloadAnimSpeed = 1.1f, //how quick should reload anim be
            FireRate = 0.7f, //weapon firerate
            Accuracy = 0.035f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "Jackhammer",
            Icon = "jackhammer",
            Name = "Jackhammer",
            Description = "Powerful automatic shotgun.",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 180,	//icon width for drawing the hud
            SpriteSizeY = 74	//icon height for drawing the hud
        },
new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 7, //maximum rank
            UpgradePrice = 80000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 250000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 250, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 4, //level required to unlock weapon
            Damage = 60, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 60, //ammo magazine size
            AmmoBuyAmount = 60, //how many ammo can be bought at once
            AmmoBuyPrice = 90, //price to buy
            ReloadTime = 2.35f, //weapons reload time
            ReloadAnimSpeed = 1.1f, //how quick should reload anim be
            FireRate = 0.097f, //weapon firerate
            Accuracy = 0.035f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "USPMatch",
            Icon = "usp_match",
            Name = "Silenced USP Match",
            Description = "Silenced weapon for stealthy, but deadly approach",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 116,	//icon width for drawing the hud
            SpriteSizeY = 61	//icon height for drawing the hud
        },
new WeaponInfo
        {
            IsMelee = true, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 5, //maximum rank
            UpgradePrice = 90000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 150000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 150, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 12, //level required to unlock weapon
            Damage = 150, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 0, //ammo magazine size
            AmmoBuyAmount = 0, //how many ammo can be bought at once
            AmmoBuyPrice = 0, //price to buy
            ReloadTime = 2.35f, //weapons reload time
            ReloadAnimSpeed = 1.0f, //how quick should reload anim be
            FireRate = 0.575f, //weapon firerate
            Accuracy = 0.04f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "BaseballBat",
            Icon = "baseball_bat_red",
            Name = "Red Baseball Bat",
            Description = "Sturdy melee weapon to bash zombie heads.",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 180,	//icon width for drawing the hud
            SpriteSizeY = 58	//icon height for drawing the hud
        },
new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 6, //maximum rank
            UpgradePrice = 150000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 300000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 450, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 22, //level required to unlock weapon
            Damage = 70, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 90, //ammo magazine size
            AmmoBuyAmount = 30, //how many ammo can be bought at once
            AmmoBuyPrice = 350, //price to buy
            ReloadTime = 2.5f, //weapons reload time
            ReloadAnimSpeed = 1.25f, //how quick should reload anim be
            FireRate = 0.101f, //weapon firerate
            Accuracy = 0.02f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "ak47",
            Icon = "ak47",
            Name = "AK47",
            Description = "Classic rebel weapon AK-47",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 172,	//icon width for drawing the hud
            SpriteSizeY = 73	//icon height for drawing the hud
        },
new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 4, //maximum rank
            UpgradePrice = 350000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 1000000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 2000, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 30, //level required to unlock weapon
            Damage = 90, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 300, //ammo magazine size
            AmmoBuyAmount = 60, //how many ammo can be bought at once
            AmmoBuyPrice = 600, //price to buy
            ReloadTime = 2.5f, //weapons reload time
            ReloadAnimSpeed = 1.25f, //how quick should reload anim be
            FireRate = 0.09f, //weapon firerate
            Accuracy = 0.02f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "PKM",
            Icon = "pkm249",
            Name = "PKM 249",
            Description = "Extreme fire rate and extraordinary power.",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 180,	//icon width for drawing the hud
            SpriteSizeY = 74	//icon height for drawing the hud
        },
new PickupInfo
        {
            Type = PickupType.DOUBLE_MONEY, //pickup type
            IsUpgradable = false,
            CurrentUpgradeRank = 0, //when upgrade you get better value of pickup
            MaxUpgradeRank = UPGRADE_RANK_HIGH, //how many upgrades
            UpgradePrice = 0, //price to upgrade
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            Value = 0, //i.e 25 for health medkit, 200 for landmine
            PriceCash = 0,
            PriceGold = 8,
            PriceGoldX5 = 32,	//if you can buy pickup in package of 5 at a time
            PriceGoldX10 = 72,
            OwnedAmount = 0, //how many owned
            IsBoost = true, //if boost, amount is always 1, timed pickup
            IsOneTimePurchase = false,
            ID = "double_money",
            Icon = "double_money",
            Name = "Double Money",
            Description = "Doubles your income for the current mission.",
            IsLocked = false,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //extra hud slot in level (Q, E and others)
            SpriteSizeX = 120, //icon width for drawing the hud
            SpriteSizeY = 122	//icon height for drawing the hud
        },
new PickupInfo
        {
            Type = PickupType.FASTER_RELOAD_30, //pickup type
            IsUpgradable = false,
            CurrentUpgradeRank = 0, //when upgrade you get better value of pickup
            MaxUpgradeRank = UPGRADE_RANK_HIGH, //how many upgrades
            UpgradePrice = 0, //price to upgrade
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            Value = 0, //i.e 25 for health medkit, 200 for landmine
            PriceCash = 0,
            PriceGold = 8,
            PriceGoldX5 = 32,	//if you can buy pickup in package of 5 at a time
            PriceGoldX10 = 72,
            OwnedAmount = 0, //how many owned
            IsBoost = true, //if boost, amount is always 1, timed pickup
            IsOneTimePurchase = false,
            ID = "faster_reload_30",
            Icon = "faster_reload",
            Name = "Faster Reload",
            Description = "Increases weapon reload time by 30%.",
            IsLocked = false,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //extra hud slot in level (Q, E and others)
            SpriteSizeX = 68, //icon width for drawing the hud
            SpriteSizeY = 120	//icon height for drawing the hud
        },
new PickupInfo
        {
            Type = PickupType.MORE_DAMAGE_20, //pickup type
            IsUpgradable = false,
            CurrentUpgradeRank = 0, //when upgrade you get better value of pickup
            MaxUpgradeRank = UPGRADE_RANK_HIGH, //how many upgrades
            UpgradePrice = 0, //price to upgrade
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            Value = 0, //i.e 25 for health medkit, 200 for landmine
            PriceCash = 0,
            PriceGold = 8,
            PriceGoldX5 = 32,	//if you can buy pickup in package of 5 at a time
            PriceGoldX10 = 72,
            OwnedAmount = 0, //how many owned
            IsBoost = true, //if boost, amount is always 1, timed pickup
            IsOneTimePurchase = false,
            ID = "more_damage_20",
            Icon = "fist",
            Name = "More Damage",
            Description = "20% more damage for all equipped weapons.",
            IsLocked = false,
            IsEquipped = false,
            IsRecentlyUnlocked = false, //EquipSlot = HUDSlot.WEAPON_FIRST and HUDSlot.WEAPON_SECOND are not count here, that one is to show pickup in HUD (Q,E and so on)
            EquipSlot = HUDSlot.NOT_EQUIPPED, //extra hud slot in level (Q, E and others)
            SpriteSizeX = 150, //icon width for drawing the hud
            SpriteSizeY = 152	//icon height for drawing the hud
        },
new PickupInfo
        {
            Type = PickupType.NO_RELOAD, //pickup type
            IsUpgradable = false,
            CurrentUpgradeRank = 0, //when upgrade you get better value of pickup
            MaxUpgradeRank = UPGRADE_RANK_HIGH, //how many upgrades
            UpgradePrice = 0, //price to upgrade
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            Value = 0, //i.e 25 for health medkit, 200 for landmine
            PriceCash = 0,
            PriceGold = 1200,
            OwnedAmount = 0, //how many owned
            IsBoost = true, //if boost, amount is always 1, timed pickup
            IsOneTimePurchase = true,
            ID = "no_reload",
            Icon = "no_reload",
            Name = "No Reload",
            Description = "Uninterrupted fun.",
            IsLocked = false,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //extra hud slot in level (Q, E and others)
            SpriteSizeX = 141, //icon width for drawing the hud
            SpriteSizeY = 161	//icon height for drawing the hud
        },
new PickupInfo
        {
            Type = PickupType.FASTER_FIRE_RATE_30, //pickup type
            IsUpgradable = false,
            CurrentUpgradeRank = 0, //when upgrade you get better value of pickup
            MaxUpgradeRank = UPGRADE_RANK_HIGH, //how many upgrades
            UpgradePrice = 0, //price to upgrade
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            Value = 0, //i.e 25 for health medkit, 200 for landmine
            PriceCash = 0,
            PriceGold = 8,
            PriceGoldX5 = 32,	//if you can buy pickup in package of 5 at a time
            PriceGoldX10 = 72,
            OwnedAmount = 0, //how many owned
            IsBoost = true, //if boost, amount is always 1, timed pickup
            IsOneTimePurchase = false,
            ID = "faster_fire_rate_30",
            Icon = "fire_rate",
            Name = "Fire Rate",
            Description = "Fire rate is increased by 30%. ",
            IsLocked = false,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //extra hud slot in level (Q, E and others)
            SpriteSizeX = 120, //icon width for drawing the hud
            SpriteSizeY = 122	//icon height for drawing the hud
        },
new PickupInfo
        {
            Type = PickupType.INFINITE_AMMO, //pickup type
            IsUpgradable = false,
            CurrentUpgradeRank = 0, //when upgrade you get better value of pickup
            MaxUpgradeRank = UPGRADE_RANK_HIGH, //how many upgrades
            UpgradePrice = 0, //price to upgrade
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            Value = 0, //i.e 25 for health medkit, 200 for landmine
            PriceCash = 0,
            PriceGold = 600,
            OwnedAmount = 0, //how many owned
            IsBoost = true, //if boost, amount is always 1, timed pickup
            IsOneTimePurchase = true,
            ID = "infinite_ammo",
            Icon = "infinite_ammo",
            Name = "Infinite Ammo",
            Description = "Infinite amount of ammo for all weapons.",
            IsLocked = false,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //extra hud slot in level (Q, E and others)
            SpriteSizeX = 141, //icon width for drawing the hud
            SpriteSizeY = 161	//icon height for drawing the hud
        },
new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 5, //maximum rank
            UpgradePrice = 80000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 350000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 600, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = UPGRADE_RANK_HIGH, //level required to unlock weapon
            Damage = 80, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 90, //ammo magazine size
            AmmoBuyAmount = 30, //how many ammo can be bought at once
            AmmoBuyPrice = 300, //price to buy
            ReloadTime = 2.35f, //weapons reload time
            ReloadAnimSpeed = 1.1f, //how quick should reload anim be
            FireRate = 0.097f, //weapon firerate
            Accuracy = 0.035f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "DesertEagleGold",
            Icon = "deserteagle_gold",
            Name = "Gold Desert Eagle",
            Description = "Israeli made pistol, great firepower.",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 112,	//icon width for drawing the hud
            SpriteSizeY = 75	//icon height for drawing the hud
        },
new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 8, //maximum rank
            UpgradePrice = 400000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 800000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 1500, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 15, //level required to unlock weapon
            Damage = 100, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 120, //ammo magazine size
            AmmoBuyAmount = 60, //how many ammo can be bought at once
            AmmoBuyPrice = 250, //price to buy
            ReloadTime = 2.5f, //weapons reload time
            ReloadAnimSpeed = 1.25f, //how quick should reload anim be
            FireRate = 0.101f, //weapon firerate
            Accuracy = 0.02f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "G3SG1",
            Icon = "g3sg1",
            Name = "G3SG1",
            Description = "Elegant powerful fully automatic rifle.",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 186,	//icon width for drawing the hud
            SpriteSizeY = 61	//icon height for drawing the hud
        },
new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 8, //maximum rank
            UpgradePrice = 120000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 300000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 1000, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 18, //level required to unlock weapon
            Damage = 80, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 90, //ammo magazine size
            AmmoBuyAmount = 60, //how many ammo can be bought at once
            AmmoBuyPrice = 250, //price to buy
            ReloadTime = 2.5f, //weapons reload time
            ReloadAnimSpeed = 1.25f, //how quick should reload anim be
            FireRate = 0.101f, //weapon firerate
            Accuracy = 0.02f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "M4",
            Icon = "m4a1",
            Name = "M4A1",
            Description = "Classic military weapon.",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 186,	//icon width for drawing the hud
            SpriteSizeY = 61	//icon height for drawing the hud
        },
new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 7, //maximum rank
            UpgradePrice = 45000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 120000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 150, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 4, //level required to unlock weapon
            Damage = 30, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 30, //ammo magazine size
            AmmoBuyAmount = UPGRADE_RANK_HIGH, //how many ammo can be bought at once
            AmmoBuyPrice = 150, //price to buy
            ReloadTime = 0.6f, //weapons reload time
            ReloadAnimSpeed = 0.75f, //how quick should reload anim be
            FireRate = 1f, //weapon firerate
            Accuracy = 0.075f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "KS23",
            Icon = "ks23",
            Name = "KS 23",
            Description = "Great shotgun for an aspiring zombie hunter.",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 186,	//icon width for drawing the hud
            SpriteSizeY = 61	//icon height for drawing the hud
        },
new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 4, //maximum rank
            UpgradePrice = 150000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 300000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 500, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 20, //level required to unlock weapon
            Damage = 100, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 30, //ammo magazine size
            AmmoBuyAmount = UPGRADE_RANK_HIGH, //how many ammo can be bought at once
            AmmoBuyPrice = 50, //price to buy
            ReloadTime = 0.6f, //weapons reload time
            ReloadAnimSpeed = 0.75f, //how quick should reload anim be
            FireRate = 0.8f, //weapon firerate
            Accuracy = 0.075f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "R870",
            Icon = "r870",
            Name = "R870",
            Description = "Good old classic R870.",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 186,	//icon width for drawing the hud
            SpriteSizeY = 61	//icon height for drawing the hud
        },
new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 7, //maximum rank
            UpgradePrice = 300000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 500000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 500, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 26, //level required to unlock weapon
            Damage = 120, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 30, //ammo magazine size
            AmmoBuyAmount = 30, //how many ammo can be bought at once
            AmmoBuyPrice = 80, //price to buy
            ReloadTime = 0.6f, //weapons reload time
            ReloadAnimSpeed = 0.75f, //how quick should reload anim be
            FireRate = 1f, //weapon firerate
            Accuracy = 0.075f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "Mossberg500",
            Icon = "mossberg500",
            Name = "Mossberg 500",
            Description = "Great firepower to blow up zombie's head",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 186,	//icon width for drawing the hud
            SpriteSizeY = 47	//icon height for drawing the hud
        },
new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 7, //maximum rank
            UpgradePrice = 125000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 300000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 800, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 8, //level required to unlock weapon
            Damage = 45, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 70, //ammo magazine size
            AmmoBuyAmount = 70, //how many ammo can be bought at once
            AmmoBuyPrice = 80, //price to buy
            ReloadTime = 2.35f, //weapons reload time
            ReloadAnimSpeed = 1.1f, //how quick should reload anim be
            FireRate = 0.05f, //weapon firerate
            Accuracy = 0.035f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "UZI9MM",
            Icon = "uzi9mm",
            Name = "UZI 9mm",
            Description = "Shoot zombies, gangsta style",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 150,	//icon width for drawing the hud
            SpriteSizeY = 83	//icon height for drawing the hud
        },
            new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 5, //maximum rank
            UpgradePrice = 125000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 150000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 450, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 16, //level required to unlock weapon
            Damage = 70, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 90, //ammo magazine size
            AmmoBuyAmount = 60, //how many ammo can be bought at once
            AmmoBuyPrice = 90, //price to buy
            ReloadTime = 2.5f, //weapons reload time
            ReloadAnimSpeed = 1.25f, //how quick should reload anim be
            FireRate = 0.101f, //weapon firerate
            Accuracy = 0.02f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "PPSH",
            Icon = "ppsh40",
            Name = "PPSh 40",
            Description = "Great for shooting Nazis and zombies.",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 173,	//icon width for drawing the hud
            SpriteSizeY = 67	//icon height for drawing the hud
        },
            new WeaponInfo
        {
            IsMelee = true, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 3, //maximum rank
            UpgradePrice = 180000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 270000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 270, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 27, //level required to unlock weapon
            Damage = 300, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 0, //ammo magazine size
            AmmoBuyAmount = 0, //how many ammo can be bought at once
            AmmoBuyPrice = 0, //price to buy
            ReloadTime = 2.35f, //weapons reload time
            ReloadAnimSpeed = 1.0f, //how quick should reload anim be
            FireRate = 0.575f, //weapon firerate
            Accuracy = 0.04f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "Katana",
            Icon = "katana",
            Name = "Ninjato Katana",
            Description = "Chop, chop!",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 178,	//icon width for drawing the hud
            SpriteSizeY = 44	//icon height for drawing the hud
        },
            new WeaponInfo
        {
            IsMelee = false, //weapon type (the rest is affected by charts and such)
            IsUpgradable = true,
            CurrentUpgradeRank = 0, //current weapon rank (how much it is upgraded)
            MaxUpgradeRank = 6, //maximum rank
            UpgradePrice = 150000, //first upgrade price
            UpgradeMultiplier = 1.2, //how pricey are next upgrades (past price x multiplier)
            NextUpgradeRequiredLVL = 0, //equals CurrentLevelReached + RequiredLevelAdd
            RequiredLevelAdd = 0, //how many level required minimum on next upgrade
            UnlockPriceCash = 90000, //if item is locked, this is price to unlock it (cash)
            UnlockPriceGold = 150, //if item is locked, this is price to unlock it (gold)
            UnlockLVLRequired = 24, //level required to unlock weapon
            Damage = 70, //weapons damage (affected by chart), shouldn't be set in InstantiateWeapon function
            Ammo = 150, //ammo magazine size
            AmmoBuyAmount = 50, //how many ammo can be bought at once
            AmmoBuyPrice = 60, //price to buy
            ReloadTime = 2.2f, //weapons reload time
            ReloadAnimSpeed = 1.1f, //how quick should reload anim be
            FireRate = 0.097f, //weapon firerate
            Accuracy = 0.035f, //weapon accuracy
            Recoil = 0.0f, //recoil on that gun. used mostly to make smoothly random aim
            ID = "9A91",
            Icon = "9a91",
            Name = "9A91 Survivor",
            Description = "Recovered from a burned warehouse, this baby spews 900 rounds per minute of pure carnage.",
            IsLocked = true,
            IsEquipped = false,
            IsRecentlyUnlocked = false,
            EquipSlot = HUDSlot.NOT_EQUIPPED, //primary weapon slot
            SpriteSizeX = 195,	//icon width for drawing the hud
            SpriteSizeY = 53	//icon height for drawing the hud
        }
    };
    
    /// <summary>
    /// Returns the maximum upgrade rank of the weapon with this ID, not its current rank. Only
    /// WeaponInfo entries are searched, so a pickup with a matching ID is ignored and gives 0.
    /// </summary>
    public static int GetUpgradeRankByID(string id)
    {
        // Both conditions are needed. The type test keeps pickups out of the match, and the "as"
        // cast turns a miss into null rather than throwing. A null id finds nothing unless some
        // entry's ID is also null.
        WeaponInfo weap = INVENTORY.Find(el => el is WeaponInfo && el.ID == id) as WeaponInfo;
        // Zero is the fallback when no weapon matches, so callers cannot tell an unknown ID from a
        // weapon whose maximum rank is 0.
        int upgrRank = 0;
        
        if (weap != null)
        {
            upgrRank = weap.MaxUpgradeRank;
        }
        else
        {
            // An unknown ID is only logged, not thrown, so play goes on with a rank of 0.
            Debug.LogError("GetUpgradeRankByID: weapon id not found!");
        }

        return upgrRank;
    }
}
