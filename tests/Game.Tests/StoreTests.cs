/*
 * Drives the store menu end to end and checks what it shows and what it saves. Each test seeds a
 * saved profile through OpenStore, then taps tiles, tabs and buttons, and reads on-screen text
 * through Show and OnScreen. Purchases and upgrades are checked against the currencies shown in
 * the header, and saved state is checked by reading a fresh UserInfo or SaveManager. Centre and
 * Tab add waits after each tap because the store's panels only update once their animations
 * settle.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The expected numbers assume a starting profile of 5,000 cash and 5 gold. The header shows
    /// those amounts whenever a test adds nothing.
    /// </summary>
    public class StoreTests : GameTest
    {
        [Fact]
        public void StoreShowsTheCentredItemAndFollowsTabsAndTaps()
        {
            // AS_VAL is flagged recently unlocked so that its tile shows NEW. The store opens on
            // the weapons tab with Baretta 92 centred.
            OpenStore(p => p.UpdateItem("AS_VAL", new ItemOperation(ItemOperationType.SET_RECENTLY_UNLOCKED, true)));
            Assert.True(MenuManager.Instance.MainStore.Tabs.IsWeaponsTabActive());
            string details = Show("Details");
            Assert.Contains("lblWeapon: Baretta 92", details);
            Assert.Contains("lblRank:  UPGRADE RANK: 0/4", details);
            Assert.Contains("lblDamage: POWER: 60", details);
            Assert.Contains("lblDamageUpg:  +(12)", details);
            Assert.Contains("lblAmmo: AMMO: 100", details);
            // In the Buttons panel, the 9,000 price is the upgrade cost (the upgrade test is
            // charged that amount), and 20 is the ammo price.
            string buttons = Show("Buttons");
            Assert.Contains("lblEquip: EQUIPPED", buttons);
            Assert.Contains("lblPrice: 9,000", buttons);
            Assert.Contains("lblAmount: AMMO\n  lblPrice: 20", buttons);

            // A recently unlocked weapon wears NEW until it is first centred.
            Assert.Contains("lblNew: NEW", Show("AS VAL"));
            Centre("AS VAL");
            Assert.DoesNotContain("lblNew", Show("AS VAL"));
            Assert.Contains("lblWeapon: AS VAL", Show("Details"));
            Assert.Contains("lblBuy: BUY\n  lblPrice: 5,000", Show("Buttons"));
            // AS VAL is still locked, so only BUY is offered and there is no equip button.
            Assert.False(OnScreen("btnEquip"));

            // A melee weapon has no ammo, so both the ammo line and the ammo button disappear.
            Centre("Kabar Knife");
            Assert.Contains("lblWeapon: Kabar Knife", Show("Details"));
            Assert.DoesNotContain("lblAmmo", Show("Details"));
            Assert.False(OnScreen("btnBuyAmmo"));

            Tab("btnTabItems");
            Assert.False(MenuManager.Instance.MainStore.Tabs.IsWeaponsTabActive());
            Assert.Contains("lblWeapon: Frag Grenade", Show("Details"));
            Assert.Contains("lblOwned: x0", Show("Details"));
            buttons = Show("Buttons");
            // Consumables offer three packs at 5, 20 and 40 gold, and the weapon tiles leave the
            // carousel.
            Assert.Contains("lblBuy: BUY NOW\n  lblPrice: 5", buttons);
            Assert.Contains("lblBuy: BUY  x5\n  lblPrice: 20", buttons);
            Assert.Contains("lblBuy: BUY  x10\n  lblPrice: 40", buttons);
            Assert.False(OnScreen("btnEquip"));
            Assert.False(OnScreen("Kabar Knife"));

            Tab("btnTabBoosts");
            Assert.Contains("lblWeapon: Faster Reload", Show("Details"));

            Click("btnCloseStore");
            Assert.False(OnScreen("StoreWindow"));
            // NEW was cleared by centring AS VAL, so the store button carries no notification
            // badge when the store closes.
            Assert.DoesNotContain("lblNotification", Show("btnStore"));
        }

        [Fact]
        public void UnlockingAWeaponTakesItsPriceAfterConfirmAndARestartKeepsIt()
        {
            // The total is 155 gold: 150 added to the starting 5. That is enough for KS 23 after
            // AS VAL is paid for in cash.
            OpenStore(p => p.AddCoinToInstance(CoinType.GOLD, 150));
            Centre("AS VAL");
            Click("btnBuyCash");
            string confirm = Show("PopupConfirm");
            Assert.Contains("lblTitle: CONFIRM PURCHASE", confirm);
            Assert.Contains("lblMessage: Buy AS VAL for  :cash: [73bf43]5,000[-] ?", confirm);
            // Declining the confirmation charges nothing: cash stays at 5,000.
            Click("btnNegative");
            Assert.False(OnScreen("PopupConfirm"));
            Assert.Contains("lblCash: 5,000", Show(MenuScene.HEADER));

            // Accepting spends all 5,000 cash, and the short wait lets the buttons switch from BUY
            // to EQUIP.
            Click("btnBuyCash");
            Click("btnPositive");
            Wait(0.5f);
            Assert.False(OnScreen("PopupConfirm"));
            Assert.Contains("lblEquip: EQUIP", Show("Buttons"));
            // A store tile has no reward label: an unlocked weapon's tile just loses its lock.
            Assert.DoesNotContain("lblRequiredLVL", Show("AS VAL"));
            Assert.DoesNotContain("UNLOCKED", Show("AS VAL"));

            Centre("KS 23");
            Assert.Contains("lblRequiredLVL: REQ LVL: 4", Show("KS 23"));
            // KS 23 needs level 4 for a cash purchase, but the gold purchase goes through below
            // that level. 155 - 150 leaves 5 gold.
            Click("btnBuyGold");
            Assert.Contains("Buy KS 23 for  :gold: [ffcc00]150[-] ?", Show("PopupConfirm"));
            Click("btnPositive");
            Assert.Contains("lblCash: 0\n  lblGeld: 5", Show(MenuScene.HEADER));
            Wait(0.5f);
            Assert.DoesNotContain("lblRequiredLVL", Show("KS 23"));

            Click("btnCloseStore");
            // After a restart the store opens without a profile edit, so it shows whatever the
            // purchases saved.
            Restart();
            OpenStore();
            Assert.Contains("lblCash: 0\n  lblGeld: 5", Show(MenuScene.HEADER));
            Assert.False(new UserInfo().Inventory.Find(i => i.ID == "AS_VAL").IsLocked);
        }

        [Fact]
        public void StoreRefusesBelowTheLevelOrAtMaxRankAndSendsShortPlayersToTheCurrencyStore()
        {
            // Four rank increments bring Baretta 92 to 4/4, so the rank line reads MAX LEVEL and
            // the upgrade button is hidden.
            OpenStore(p => p.UpdateItem("Baretta92", new ItemOperation(ItemOperationType.INCREMENT_UPGRADED_RANK, 4)));
            Assert.Contains("lblRank:  MAX LEVEL REACHED", Show("Details"));
            Assert.False(OnScreen("btnUpgrade"));

            // Here the cash route is refused with a level notice instead of a charge, unlike the
            // gold route.
            Centre("KS 23");
            Assert.Contains("lblRequiredLvl: REQ LVL: 4", Show("btnBuyCash"));
            Click("btnBuyCash");
            string notice = Show("PopupNotice");
            Assert.Contains("lblTitle: LEVEL REQUIRED", notice);
            Assert.Contains("You need to reach level 4 to buy this item with :cash:.", notice);
            Click("btnOK");
            Assert.False(OnScreen("PopupNotice"));

            // 150 gold is needed and only 5 is held, so the currency store opens instead of a
            // confirmation.
            Click("btnBuyGold");
            Assert.Contains("lblNotEnough: YOU NEED MORE GOLD", Show("CurrencyStore"));
            Click("btnCloseIAP");
            Assert.False(OnScreen("CurrencyStore"));

            // Upgrading the knife costs more than the 5,000 cash on hand. The currency store opens
            // directly, with no confirmation, and both balances stay unchanged.
            Centre("Kabar Knife");
            Click("btnUpgrade");
            Assert.Contains("lblNotEnough: YOU NEED MORE CASH", Show("CurrencyStore"));
            Assert.False(OnScreen("PopupConfirm"));
            Assert.Contains("lblCash: 5,000\n  lblGeld: 5", Show(MenuScene.HEADER));
        }

        [Fact]
        public void BuyingPickupsAndAmmoAddsThemForTheirPrice()
        {
            // With 1,305 gold: the single grenade costs 5, leaving 1,300. The x10 pack costs 40,
            // leaving 1,260. Owned goes from 0 to 1 and then 11.
            OpenStore(p => p.AddCoinToInstance(CoinType.GOLD, 1300));
            Click("btnBuyAmmo");
            Wait(0.5f);
            // Each purchase pushes one floating cost text. Ammo adds 20 rounds for 20 cash, so 100
            // becomes 120 and 5,000 becomes 4,980.
            Assert.Equal(new[] { "- :cash: 20" }, FloatingTexts());
            Assert.Contains("lblAmmo: AMMO: 120", Show("Details"));
            Assert.Contains("lblCash: 4,980", Show(MenuScene.HEADER));

            Tab("btnTabItems");
            Click("btnBuyGold");
            Click("btnBuyGoldX10");
            Wait(0.5f);
            Assert.Contains("lblOwned: x11", Show("Details"));
            Assert.Contains("lblGeld: 1,260", Show(MenuScene.HEADER));
            Assert.Contains("lblEquip: EQUIP", Show("Buttons"));
            Assert.Equal(new[] { "- :gold: 5", "- :gold: 40" }, FloatingTexts());

            // A one-time boost can be bought once.
            Tab("btnTabBoosts");
            // No Reload costs 1,200 gold (1,260 down to 60). Once one is owned, both buy buttons
            // are hidden.
            Centre("No Reload");
            Click("btnBuyGold");
            Wait(0.5f);
            Assert.Contains("lblOwned: x1", Show("Details"));
            Assert.Contains("lblGeld: 60", Show(MenuScene.HEADER));
            Assert.False(OnScreen("btnBuyGold"));
            Assert.False(OnScreen("btnBuyCash"));
        }

        [Fact]
        public void UpgradingRaisesPowerAndRankThenWaitsForTheNextLevel()
        {
            // The total is 160,000 cash. The first Baretta upgrade costs 9,000 and adds the +12
            // shown before, so power goes from 60 to 72.
            OpenStore(p => p.AddCoinToInstance(CoinType.CASH, 155000));
            Click("btnUpgrade");
            string confirm = Show("PopupConfirm");
            Assert.Contains("lblTitle: CONFIRM UPGRADE", confirm);
            Assert.Contains("Upgrade Baretta 92 for  :cash: [73bf43]9,000[-] ?", confirm);
            Click("btnPositive");
            Wait(0.5f);
            string details = Show("Details");
            Assert.Contains("lblRank:  UPGRADE RANK: 1/4", details);
            Assert.Contains("lblDamage: POWER: 72", details);
            Assert.Contains("lblCash: 151,000", Show(MenuScene.HEADER));
            // Rank 1 to 2 needs level 3, so the next upgrade tap shows a level notice.
            Assert.Contains("lblRequiredLvl: REQ LVL: 3", Show("btnUpgrade"));
            Click("btnUpgrade");
            Assert.Contains("You need to reach level 3 to upgrade this item.", Show("PopupNotice"));
            Click("btnOK");

            Tab("btnTabItems");
            // Medkit upgrades raise restored HP the same way, from 25 to 37. They cost 150,000,
            // which takes cash from 151,000 to 1,000.
            Centre("Medkit");
            Assert.Contains("lblDamage: RESTORED HP: 25", Show("Details"));
            Click("btnUpgrade");
            Click("btnPositive");
            Wait(0.5f);
            details = Show("Details");
            Assert.Contains("lblRank:  UPGRADE RANK: 1/5", details);
            Assert.Contains("lblDamage: RESTORED HP: 37", details);
            Assert.Contains("lblCash: 1,000", Show(MenuScene.HEADER));
        }

        [Fact]
        public void EquipPanelPutsItemsOnlyInSlotsOfTheirKindAndClosingTheStoreSavesThem()
        {
            // One Double Money is granted so that the boosts tab has an ownable boost to equip.
            OpenStore(p => p.UpdateItem("double_money", new ItemOperation(ItemOperationType.INCREMENT_PICKUP_OWNED, 1)));
            Centre("Kabar Knife");
            Click("btnEquip");
            Assert.Contains("lblTitle: EQUIP WEAPONS", Show("PopupEquip"));
            Assert.Contains("lblUnlock: UNLOCK", Show("cntEquipItem 2"));
            // Tapping the weapon slot with the knife leaves Baretta 92 in place. Slot 3 accepts
            // the knife.
            Click("cntEquipItem 1"); // melee only in the melee slot
            Assert.Contains("lblItemName: Baretta 92", Show("cntEquipItem 1"));
            Click("cntEquipItem 3");
            Assert.Contains("lblItemName: Kabar Knife", Show("cntEquipItem 3"));
            Click("btnPositive");
            Assert.False(OnScreen("PopupEquip"));
            Assert.Contains("lblEquip: EQUIPPED", Show("Buttons"));

            Centre("AS VAL");
            Assert.False(OnScreen("btnEquip")); // locked weapons are not equipped

            Tab("btnTabBoosts");
            Centre("Double Money");
            Click("btnEquip");
            Assert.Contains("lblTitle: EQUIP ITEMS/BOOSTS", Show("PopupEquip"));
            // Slot 2 stays EMPTY for a boost. Slot 3 takes it.
            Click("cntEquipItem 2"); // boosts only in boost slots
            Assert.Contains("lblItemName: EMPTY", Show("cntEquipItem 2"));
            Click("cntEquipItem 3");
            Assert.Contains("lblItemName: Double Money", Show("cntEquipItem 3"));
            // Cancelling the popup keeps the slot change, and closing the store writes both
            // equips, as the saved UserInfo below confirms.
            Click("btnNegative"); // closes, nothing undone

            Click("btnCloseStore");
            var saved = new UserInfo();
            Assert.Equal(HUDSlot.MELEE_FIRST, saved.Inventory.Find(i => i.ID == "Kabar").EquipSlot);
            Assert.Equal(HUDSlot.BOOST_FIRST, saved.Inventory.Find(i => i.ID == "double_money").EquipSlot);
            Assert.Equal("Baretta92", saved.GetEquippedBySlot(HUDSlot.WEAPON_FIRST).ID);
        }

        [Fact]
        public void ALockedSlotIsUnlockedForGoldAndSavedAtOnce()
        {
            // The total is 55 gold. The weapon slot costs 50, leaving 5, and the unlock is written
            // to SaveManager before the popup closes.
            OpenStore(p => p.AddCoinToInstance(CoinType.GOLD, 50));
            Click("btnEquip");
            Click("cntEquipItem 2");
            Assert.Contains("lblMessage: Unlock  equip slot  for  :gold: [ffcc00]50[-] ?", Show("PopupUnlockSlot"));
            Click("btnPositive");
            Assert.False(OnScreen("PopupUnlockSlot"));
            Assert.Contains("lblItemName: EMPTY", Show("cntEquipItem 2"));
            Assert.Contains("lblGeld: 5", Show(MenuScene.HEADER));
            Assert.True(SaveManager.GetBool("unl_weap_slot", false));
            Click("btnPositive");

            // Too little gold for the next slot: the gold store.
            Tab("btnTabItems");
            Centre("Medkit");
            Click("btnEquip");
            // The next boost slot costs more than the 5 gold left. The currency store opens, no
            // unlock popup appears, and no unlock flag is saved.
            Click("cntEquipItem 4");
            Assert.False(OnScreen("PopupUnlockSlot"));
            Assert.Contains("lblNotEnough: YOU NEED MORE GOLD", Show("CurrencyStore"));
            Assert.False(SaveManager.GetBool("unl_boost_slot", false));
        }

        /// <summary>
        /// The profile edit is written to disk before StartMenu, so the menu loads the edited
        /// profile. Without an edit, the current save is used.
        /// </summary>
        private void OpenStore(Action<UserInfo> profile = null)
        {
            if (profile != null)
            {
                var p = new UserInfo();
                profile(p);
                p.SaveInstanceToDisk(false);
            }
            StartMenu();
            Click("btnStore");
            // Waits 2 seconds after tapping the store button before any assertion reads the store.
            Wait(2);
        }

        // A tapped tile is centred; the panel follows once centring settles.
        private void Centre(string tile)
        {
            Click(tile);
            Wait(1);
        }

        /// <summary>
        /// Tab switches rebuild the carousel, so they wait as long as opening the store does.
        /// </summary>
        private void Tab(string tab)
        {
            Click(tab);
            Wait(2);
        }

        /// <summary>
        /// Returns the floating texts in order, so tests can compare the exact sequence of costs
        /// that were shown.
        /// </summary>
        private static string[] FloatingTexts()
        {
            return GameObject.Find("HUDText").GetComponent<HUDText>().entries.Select(e => e.text).ToArray();
        }
    }
}
