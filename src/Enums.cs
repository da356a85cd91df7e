public enum CoinType { CASH, GOLD }

public enum Difficulty { EASY, MEDIUM, HARD, INSANE, TUTORIAL }

public enum ExplosionObjectType { MINE, GRENADE, SHOOT_AND_EXPLODE }

/// <summary>
/// Default value 0 is NOTHING; HEAD is 1, and SPINE through RIGHT_LEG run 2 to 6.
/// </summary>
public enum BodyPartType { HEAD = 1, SPINE, LEFT_HAND, RIGHT_HAND, LEFT_LEG, RIGHT_LEG, NOTHING = 0 }

public enum ControllerType { KB_MOUSE, TOUCH}

public enum AnimAction { ATTACK, SFX_ATTACK, SFX_RUN, SFX_FLESH_IMPACT }

public enum Container { INVENTORY, QUICK_BAR, ITEM_DB, LOCATION_DB, DIMENSION_DB }

/// <summary>
/// Stored in saves and set in scenes as ints, so the order is fixed. NOT_EQUIPPED is 0, the
/// default of BaseItem.EquipSlot.
/// </summary>
public enum HUDSlot { NOT_EQUIPPED, WEAPON_FIRST, WEAPON_SECOND, MELEE_FIRST, ITEM_PRIMARY, ITEM_SECONDARY, BOOST_FIRST, BOOST_SECOND, BOOST_THIRD }

public enum PickupType { HEALTH, GRENADE, MINE, DOUBLE_MONEY, MORE_DAMAGE_20, FASTER_FIRE_RATE_30, FASTER_RELOAD_30, INFINITE_AMMO, NO_RELOAD }

public enum ItemOperationType { INCREMENT_PICKUP_OWNED, DECREMENT_PICKUP_OWNED, INCREMENT_AMMO, INCREMENT_UPGRADED_RANK, SET_DMG, SET_PICKUP_VALUE, SET_NEXT_UPGRADE_REQ_LVL, SET_RECENTLY_UNLOCKED }

public enum UserStat { XP }

public enum QuestType { MAIN, TUTORIAL, HUNT }

public enum QuestState { INACTIVE, IN_PROGRESS, COMPLETED }

public enum TaskType { }

public enum ZombieType { WOMAN_SCRAFLETT, DOCTOR, ZBIGNIEW, BURN_VICTIM, MECHANIC }

/// <summary>
/// INVENTORY is the in-memory PredefinedWeapons list, DATA the saved copy, RES a bundled resource.
/// </summary>
public enum SaveTo { INVENTORY, DATA, RES }

public enum QuickBarButtonType { }

public enum LootType { }

/// <summary>
/// PopupButton tells the equip panels by the word before the first underscore, so only they start
/// with EQUIP_.
/// </summary>
public enum PopupType { NOTICE, CONFIRM_BUY, CONFIRM_EXIT, CONFIRM_UNLOCK_SLOT, CONFIRM_UPGRADE, CONFIRM_RESET_SETTINGS, LVL_REQUIRED, LVL_REACHED, EQUIP_PANEL_WEAPONS, EQUIP_PANEL_ITEMS }

public enum PopupButtonType { OK, CANCEL, BUY, UPGRADE, CONFIRM_EXIT, UNLOCK_SLOT, EQUIP_SLOT, CLAIM_REWARD }

public enum MapElementType { QUEST_MAIN, TUTORIAL, STORE }

/// <summary>
/// NULL is no view, so the next ShowView always runs.
/// </summary>
public enum StoreView { NULL, WEAPONS, ITEMS, BOOSTS }

public enum TransactionType { BUY_WITH_CASH, BUY_WITH_GOLD, BUY_WITH_GOLD_X5, BUY_WITH_GOLD_X10, BUY_AMMO, EQUIP, UPGRADE }
