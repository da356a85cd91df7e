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
