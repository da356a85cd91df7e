/*
 * Builds the fixed, ordered list of tutorial steps once, in the constructor, and exposes it as
 * Tutorial. The list order is the script. It starts with the menu intro and mission start, then
 * the first fight: aim, shoot, reload, buy ammo and kill the rest. Next comes the store sequence
 * of buying and equipping a gun and a grenade, and finally a return to a mission and
 * FINISH_TUTORIAL. Steps name UI objects by their GameObject names, such as btnStore or
 * btnPositive.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Tutorial
{
    public class TutorialManager
    {
        /// <summary>
        /// Used as the GUIItemName of the two scroll steps, in place of a button name.
        /// </summary>
        public const string TUT_WEAPON_NAME = "AS VAL";
        public const string TUT_GRENADE_NAME = "Frag Grenade";
        /// <summary>
        /// readonly only fixes the reference. The items in the list can still change, for example
        /// their IsCompleted flags.
        /// </summary>
        public readonly List<TutorialItem> Tutorial;

        public TutorialManager()
        {
            var added = new List<TutorialItem>();

            //OPENING
            #region MENU

            added.Add(new TutorialItem(TutorialID.IN_MENU_INTRO_PLOT, string.Empty, "Failed military experiment unleashed a global catastrophe - a deadly biological weapon that turned nearly all of humanity into bloodthirsty creatures. ",
                RequiredAction.OTHER, false, TutorialMessageLocation.MIDDLE));
            // A second item under the same IN_MENU_INTRO_PLOT ID that continues the intro text.
            // IDs repeat elsewhere too; for example, IN_MENU_BEGIN_MISSION and IN_MENU_FIGHT
            // appear both before the first fight and after the store.
            added.Add(new TutorialItem(TutorialID.IN_MENU_INTRO_PLOT, string.Empty, "The only thing left is to fight for survival and try to rebuild a lost civilization.",
                RequiredAction.OTHER, false, TutorialMessageLocation.MIDDLE));

            

            // The same mission-start pair appears again after the store steps.
            added.Add(new TutorialItem(TutorialID.IN_MENU_BEGIN_MISSION, "btnMissionMain", "Click here to select the mission.",
                RequiredAction.CLICK_ITEM, false, TutorialMessageLocation.MIDDLE)); //shows you how to start playing in this world


            added.Add(new TutorialItem(TutorialID.IN_MENU_FIGHT, "btnFight", "Let's kill some zombies!",
                RequiredAction.CLICK_ITEM, false, TutorialMessageLocation.MIDDLE));

            #endregion

            #region GAME

            // In-game steps pass no message location, so they keep the enum's default value.
            added.Add(new TutorialItem(TutorialID.IN_GAME_INTRO, string.Empty, "Looks like there's some zombies in this abandoned hospital. We need to get rid of them before we proceed.",
                            RequiredAction.TIMED, false));

            //PLAYER WILL NOW FACE A SINGLE ZOMBIE
            added.Add(new TutorialItem(TutorialID.IN_GAME_SWIPE_SCREEN, string.Empty, "Swipe the area on left side of the screen to aim.",
               RequiredAction.SWIPE, false));

            added.Add(new TutorialItem(TutorialID.IN_GAME_SHOOT, "btnShoot", "Shoot the zombie in the head.",
               RequiredAction.CLICK_ITEM, false));


            added.Add(new TutorialItem(TutorialID.IN_GAME_RELOAD, "btnReload", "Click to reload your weapon.",
               RequiredAction.CLICK_ITEM, false));

            // BUY AMMO
            added.Add(new TutorialItem(TutorialID.IN_GAME_BUY_AMMO, "btnBuyAmmo", "Let's buy some ammo for your new weapon.",
               RequiredAction.CLICK_ITEM, false, TutorialMessageLocation.MIDDLE));

            //KILL THE REST OF THE ZOMBIES
            added.Add(new TutorialItem(TutorialID.IN_GAME_KILL_ALL_OUTRO, string.Empty, "Kill all remaining zombies. Aim for the head.",
                RequiredAction.OTHER, false));


            #endregion

            //PLAYER GETS TO MENU            
            added.Add(new TutorialItem(TutorialID.IN_MENU_CLICK_STORE_BTN, "btnStore", "Open the store.",
               RequiredAction.CLICK_ITEM, false));

            //SCROLL TO THE GUN
            added.Add(new TutorialItem(TutorialID.IN_MENU_SCROLL_TO_WEAPON, TUT_WEAPON_NAME, "Let's get a machine gun.",
                RequiredAction.TIMED, false));

            //BUY GUN
            added.Add(new TutorialItem(TutorialID.IN_MENU_UNLOCK_BUY, "btnBuyCash", "Click to buy this item. ",
                RequiredAction.CLICK_ITEM, false, TutorialMessageLocation.TOP));

            // Two confirm steps name btnPositive: the purchase confirm here and the equip window
            // OK below.
            added.Add(new TutorialItem(TutorialID.IN_MENU_CONFIRM_BUY, "btnPositive", "Click to confirm your purchase.",
               RequiredAction.CLICK_ITEM, false, TutorialMessageLocation.TOP));

            // IN_MENU_CLICK_EQUIP is the ID StoreButton sends when an EQUIP button is clicked
            // during the store part of the tutorial.
            added.Add(new TutorialItem(TutorialID.IN_MENU_CLICK_EQUIP, "btnEquip", "Before you can use an item in battle, don't forget to equip it. Tap the EQUIP button.",
               RequiredAction.CLICK_ITEM, false));

            // The gun goes into slot 1, and later the grenade goes into slot 2, by naming
            // different slot objects under the same step ID.
            added.Add(new TutorialItem(TutorialID.IN_MENU_CLICK_SLOT, "cntEquipItem 1", "Tap the selected slot. There are separate slots for firearms, melee weapons and items.",
               RequiredAction.CLICK_ITEM, false, TutorialMessageLocation.TOP));

            added.Add(new TutorialItem(TutorialID.IN_MENU_CLICK_OK_EQUIP_WINDOW, "btnPositive", "Click to confirm your choice.",
               RequiredAction.CLICK_ITEM, false));

            //BUY AMMO
            added.Add(new TutorialItem(TutorialID.IN_MENU_CLICK_BUY_AMMO, "btnBuyAmmo", "Let's buy some ammo for your new weapon.",
               RequiredAction.CLICK_ITEM, false));

            //SWITCH TO ITEMS SECTION WHERE PLAYER GETS A GRENADE            
            added.Add(new TutorialItem(TutorialID.IN_MENU_CLICK_SWITCH_TO_ITEMS, "btnTabItems", "You can buy grenades, mines and health here.",
               RequiredAction.CLICK_ITEM, false, TutorialMessageLocation.MIDDLE));

            //SCROLL TO NADE
            added.Add(new TutorialItem(TutorialID.IN_MENU_SCROLL_TO_GRENADE, TUT_GRENADE_NAME, "Buy a grenade.",
                RequiredAction.TIMED, false));

            //BUY FRAG NADE
            added.Add(new TutorialItem(TutorialID.IN_MENU_UNLOCK_BUY, "btnBuyGold", "Click to buy this item. ",
                RequiredAction.CLICK_ITEM, false));

            // Repeats the equip, slot and confirm steps for the grenade bought with gold just
            // before.
            added.Add(new TutorialItem(TutorialID.IN_MENU_CLICK_EQUIP, "btnEquip", "Before you can use an item in battle, don't forget to equip it. Tap the EQUIP button.",
               RequiredAction.CLICK_ITEM, false));

            added.Add(new TutorialItem(TutorialID.IN_MENU_CLICK_SLOT, "cntEquipItem 2", "Tap the selected slot. There are separate slots for firearms, melee weapons and items.",
              RequiredAction.CLICK_ITEM, false, TutorialMessageLocation.TOP));

            added.Add(new TutorialItem(TutorialID.IN_MENU_CLICK_OK_EQUIP_WINDOW, "btnPositive", "Click to confirm your choice.",
               RequiredAction.CLICK_ITEM, false));

            //CLOSE STORE
            added.Add(new TutorialItem(TutorialID.IN_MENU_CLICK_BACK, "btnCloseStore", "Let's get back to the action!",
              RequiredAction.CLICK_ITEM, false, TutorialMessageLocation.MIDDLE));

            //after player bought new weapon and other items it continues the tutorial by sending him to the 2nd level           
            added.Add(new TutorialItem(TutorialID.IN_MENU_BEGIN_MISSION, "btnMissionMain", "Click here to select the mission.",
             RequiredAction.CLICK_ITEM, false, TutorialMessageLocation.MIDDLE)); //shows you how to start playing in this world


            added.Add(new TutorialItem(TutorialID.IN_MENU_FIGHT, "btnFight", "Let's kill some zombies!",
                RequiredAction.CLICK_ITEM, false, TutorialMessageLocation.MIDDLE));

            // The last entry. Its action is NOTHING, and its message repeats the fight prompt.
            added.Add(new TutorialItem(TutorialID.FINISH_TUTORIAL, string.Empty, "Let's kill some zombies!",
                RequiredAction.NOTHING, false));

            // Assigned only after the whole list is built, since a readonly field can only be set
            // in the constructor.
            this.Tutorial = added;
        }
    }
}
