namespace Tutorial
{
    /// <summary>
    /// Several steps share an ID; a report only completes the step that is current.
    /// </summary>
    public enum TutorialID
    {
        IN_MENU_INTRO_PLOT,
        IN_MENU_BEGIN_MISSION,
        IN_MENU_FIGHT,
        IN_GAME_INTRO,
        IN_GAME_SWIPE_SCREEN,
        IN_GAME_SHOOT,
        IN_GAME_RELOAD,
        IN_GAME_BUY_AMMO,
        IN_GAME_KILL_ALL_OUTRO,
        IN_MENU_CLICK_STORE_BTN,
        IN_MENU_SCROLL_TO_WEAPON,
        IN_MENU_UNLOCK_BUY,
        IN_MENU_CONFIRM_BUY,
        IN_MENU_CLICK_EQUIP,
        IN_MENU_CLICK_SLOT,
        IN_MENU_CLICK_OK_EQUIP_WINDOW,
        IN_MENU_CLICK_BUY_AMMO,
        IN_MENU_CLICK_SWITCH_TO_ITEMS,
        IN_MENU_SCROLL_TO_GRENADE,
        IN_MENU_CLICK_BACK,
        FINISH_TUTORIAL
    }

    public enum RequiredAction { CLICK_ITEM, TIMED, SWIPE, OTHER, NOTHING }

    /// <summary>
    /// BOTTOM is the place of steps that name none.
    /// </summary>
    public enum TutorialMessageLocation { BOTTOM, MIDDLE, TOP }

    public enum TutorialBackgroundMode { }
}
