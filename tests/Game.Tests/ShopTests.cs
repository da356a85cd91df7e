/*
 * Drives the menu's currency store, in-app purchases, the timed special offer, rewarded video,
 * start-up ads and analytics. Before the clicks that reach these services, the facts set static
 * test flags on StoreController, AdColony and GoogleMobileAd. Results are checked in three places:
 * the UI dumps, the log lines the services write, and the profile reloaded from disk. Restart is
 * used to check what persists across starts.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : GameTest
    {
        [Fact]
        public void CurrencyStoreListsThePacksOfEachTab()
        {
            StartMenu();
            Click("btnGetGold");
            Wait(1);
            string gold = Show("CurrencyStore");
            // Each tab is expected to list six packs, counted as the lines that contain lblName.
            Assert.Equal(6, gold.Split('\n').Count(line => line.Contains("lblName:")));
            Assert.Contains("lblName: Lucky Find\n  lblAmount:  :gold: 150\n  lblPrice: $2.99\n  sprIcon [gold_bar]", gold);
            Assert.Contains("lblName: Underground Palace\n  lblAmount:  :gold: 12,000\n  lblPrice: $99.99\n  sprIcon [gold_big]\n  sprRibbon [ribbon]\n  lblRibbon: BEST VALUE!", gold);
            // Opening the store from the header's gold button shows no not-enough-gold message.
            Assert.DoesNotContain("lblNotEnough", gold);

            Click("btnTabCashStore");
            Wait(1);
            string cash = Show("CurrencyStore");
            Assert.Equal(6, cash.Split('\n').Count(line => line.Contains("lblName:")));
            // Switching tabs replaces the gold packs with the cash packs.
            Assert.DoesNotContain("Lucky Find", cash);
            Assert.Contains("lblName: Capitalist\n  lblAmount:  :cash: 7,500,000\n  lblPrice: $99.99\n  sprIcon [cash_pack_bigger]\n  sprRibbon [ribbon]\n  lblRibbon: BEST VALUE!", cash);
            Click("btnCloseIAP");
            Assert.Equal("CurrencyStore: not on screen", Show("CurrencyStore"));
        }

        [Fact]
        public void RefusedPurchaseAddsNothingAndAPaidOneAddsThePackOnce()
        {
            StartMenu();
            Click("btnGetCash");
            Wait(1);
            Click("Found Wallet");
            Assert.Contains("lblWait: PLEASE WAIT...", Show("waitPopup"));
            Wait(2);
            Assert.Equal("waitPopup: not on screen", Show("waitPopup"));
            // Billing is not set to pay yet, so the purchase fails after the wait popup and the
            // cash stays at 5,000 on screen and on disk.
            Assert.Contains("lblMessage: Transaction failed! Error message: PaymentDeclined", Show("PopupNotice"));
            Assert.Contains("lblCash: 5,000", Show(MenuScene.HEADER));
            Assert.Equal(5000, (int)new UserInfo().Cash);
            Click("btnOK");

            // The test's own call makes billing pay.
            StoreController.TestPays = true;
            Click("Found Wallet");
            Wait(2);
            // The pack adds 60,000 to the balance.
            Assert.Contains(":cash:  [73bf43]60,000[-] has been added to your balance.", Show("PopupNotice"));
            Assert.Contains(".foundwallet.3usd Main IAP Store", Log);
            Assert.Contains(".foundwallet.3usd 2.99 USD", Log);
            Click("btnOK");
            Wait(5);
            // The header shows 5,000 + 60,000 = 65,000.
            Assert.Contains("lblCash: 65,000", Show(MenuScene.HEADER));
            Restart();
            // After the restart the saved cash is 65,000, so the pack was added once.
            Assert.Equal(65000, (int)new UserInfo().Cash);
        }

        [Fact]
        public void SpecialOfferCountsDownToItsSavedEndAndAPaidOfferGrantsTheBundle()
        {
            // The offer began three hours ago and ends in 90 minutes. By the time it is shown, the
            // countdown reads 1:29 and some seconds.
            SaveManager.SetString("special_offer_start_date", DateTime.Now.AddHours(-3).ToString());
            string end = DateTime.Now.AddMinutes(90).ToString();
            SaveManager.SetString("special_offer_end_date", end);
            StartMenu();
            Click("btnOffer");
            Wait(0.5f);
            string offer = Show("SpecialOffer");
            Assert.Contains("lblTitle: Zombie Starter Special\n  lblRibbonOff: 75% OFF\n  lblUSDPrice: $19.99\n  lblOfferEnd: Ends in 1:29:", offer);
            Assert.Contains("lblItemCash: 500000\n  lblItemGold: 2500\n  lblWeapon: G3SG1\n  lblItemTop:  x50", offer);
            Assert.Contains("sprWeapon [g3sg1]\n  sprItemTop [medkit]\n  sprItemBottom [grenade2]", offer);
            // Opening the offer leaves the saved end time unchanged.
            Assert.Equal(end, SaveManager.GetString("special_offer_end_date"));

            StoreController.TestPays = true;
            Click("btnBuyOffer");
            Assert.Contains("PLEASE WAIT...", Show("waitPopup"));
            Wait(2);
            // The bundle adds 500,000 cash and 2,500 gold to the 5,000 and 5 already held.
            Assert.Contains("lblCash: 505,000\n  lblGeld: 2,505", Show(MenuScene.HEADER));
            var profile = new UserInfo();
            Assert.Equal(505000, (int)profile.Cash);
            Assert.Equal(2505, (int)profile.Geld);
            Assert.False(profile.Inventory.Find(i => i.ID == "G3SG1").IsLocked);
            // Two medkits by default plus 50 from the bundle makes 52.
            Assert.Equal(52, ((PickupInfo)profile.Inventory.Find(i => i.ID == "health_kit")).OwnedAmount);
            Assert.Equal(50, ((PickupInfo)profile.Inventory.Find(i => i.ID == "faster_reload_30")).OwnedAmount);

            // Past its saved end the offer reads EXPIRED and can't be bought.
            SaveManager.SetString("special_offer_end_date", DateTime.Now.AddMinutes(-1).ToString());
            // An end time one minute in the past is saved before the restart.
            Restart();
            StartMenu();
            Click("btnOffer");
            Wait(0.5f);
            Assert.Contains("lblOfferEnd: EXPIRED", Show("SpecialOffer"));
            StoreController.TestPays = true;
            Click("btnBuyOffer");
            Wait(2);
            // The expired offer takes no payment, and gold stays at 2,505.
            Assert.Equal(2505, (int)new UserInfo().Geld);
        }

        [Fact]
        public void RewardedVideoPaysGoldOnlyWhenWatchedWithTheMusicMutedMeanwhile()
        {
            StartMenu();
            Click("btnFreeGold");
            // With no video ready, a notice is shown and the gold is unchanged.
            Assert.Contains("lblMessage: There are currently no videos available. Please check back later.", Show("PopupNotice"));
            Assert.Contains("lblGeld: 5", Show(MenuScene.HEADER));
            Click("btnOK");

            AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
            bool mutedMeanwhile = false;
            Action<bool> finished = AdColony.OnVideoFinished;
            // The finished callback is wrapped so that it records the music's mute state when the
            // video ends, and then calls the original callback.
            AdColony.OnVideoFinished = shown => { mutedMeanwhile = music.mute; finished(shown); };
            AdColony.TestVideoAvailable = true;
            AdColony.TestV4VCAmount = 7;
            try
            {
                Click("btnFreeGold");
            }
            finally
            {
                // The video amount is set back to 1 in finally, even if the click throws.
                AdColony.TestV4VCAmount = 1;
            }
            Assert.True(mutedMeanwhile);
            Assert.False(music.mute);
            Assert.Contains(":gold:  [ffcc00]7[-] has been added to your balance.", Show("PopupNotice"));
            // 5 + 7 = 12 gold.
            Assert.Contains("lblGeld: 12", Show(MenuScene.HEADER));
        }

        [Fact]
        public void StartUpAdsKeepTheirIntervalsAndSaveTheTimeOnlyWhenShown()
        {
            // Never shown, none ready: asked for, nothing saved; the Unity video is allowed (none in 24 h).
            StartMenu();
            // On a first start nothing is ready, so the ad is only asked for and no time is saved,
            // while the Unity video is still allowed.
            Assert.Contains("Will show intersitial at last_ad_start_admob", Log);
            Assert.Null(SaveManager.GetString("last_ad_start_admob"));
            Assert.True(AdsManager.Instance.CanShowVideo);

            // Ten minutes after the last interstitial, 23 h after the last video: neither again.
            GoogleMobileAd.TestInterstitialReady = true;
            // Ten minutes is too soon for the interstitial, and 23 hours is too soon for the
            // video. The saved time must stay as it was.
            string tenMinutesAgo = DateTime.Now.AddMinutes(-10).ToString();
            SaveManager.SetString("last_ad_start_admob", tenMinutesAgo);
            SaveManager.SetString("last_ad_start_unity", DateTime.Now.AddHours(-23).ToString());
            Restart();
            StartMenu();
            Assert.DoesNotContain("GoogleMobileAd: show interstitial", Log);
            Assert.Equal(tenMinutesAgo, SaveManager.GetString("last_ad_start_admob"));
            Assert.False(AdsManager.Instance.CanShowVideo);

            // Sixteen minutes after: shown, and the time saved.
            SaveManager.SetString("last_ad_start_admob", DateTime.Now.AddMinutes(-16).ToString());
            // After sixteen minutes the interstitial is shown, and the time saved is within the
            // last minute.
            Restart();
            StartMenu();
            Assert.Contains("GoogleMobileAd: show interstitial", Log);
            Assert.InRange(DateTime.Parse(SaveManager.GetString("last_ad_start_admob")), DateTime.Now.AddMinutes(-1), DateTime.Now);
        }

        [Fact]
        public void AnalyticsEventsReachTheThreeServices()
        {
            // Design events: the device, once per install.
            StartMenu();
            // Each of the three services must log the device's processor count on the first start.
            Assert.Contains("Analytics.CustomEvent ProcessorCount {eventValue=", Log);
            Assert.Contains("GameAnalytics: design ProcessorCount", Log);
            Assert.Contains("GoogleAnalytics: event Design ProcessorCount", Log);

            // A resource sink: a frag grenade for 5 gold.
            Click("btnStore");
            // The item tab's gold purchase of a frag grenade must report a 5-gold sink to all
            // three services.
            Wait(1);
            Click("btnTabItems");
            Wait(1);
            Click("btnBuyGold");
            Assert.Contains("GameAnalytics: resource GAResourceFlowTypeSink Gold 5 Items frag_grenade", Log);
            Assert.Contains("Analytics.CustomEvent SinkCurrency {currency=Gold, itemType=Items, amount=5, itemID=frag_grenade}", Log);
            Assert.Contains("GoogleAnalytics: event SinkGold Items frag_grenade 5", Log);
            Click("btnCloseStore");

            // Progression: the first mission won, reported with the results.
            WinFirstMission();
            WaitForResults();
            // The tutorial on Hospital_1 is reported as quest number 0.
            Assert.Contains("Analytics.CustomEvent MissionCompleted {mapName=Hospital_1, difficulty=TUTORIAL, questNumber=0}", Log);
            Assert.Contains("GameAnalytics: progression GAProgressionStatusComplete Hospital_1 TUTORIAL 0", Log);
            Assert.Contains("GoogleAnalytics: event MissionComplete Hospital_1 TUTORIAL 0", Log);

            // The next start reports the career, not the device again.
            Restart();
            // Only the log written after this mark is searched, so the check covers the second
            // start alone. That start reports missions completed and does not report the device
            // again.
            int mark = Log.Length;
            StartMenu();
            string again = Log.Substring(mark);
            Assert.Contains("GameAnalytics: design TotalMissionsCompleted 1", again);
            Assert.DoesNotContain("ProcessorCount", again);
        }
    }
}
