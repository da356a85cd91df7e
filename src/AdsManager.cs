/*
 * Runs three ad services side by side: AdMob interstitials, AdColony plain and rewarded (V4VC)
 * videos, and Unity Ads. Start sets up AdColony, then AdMob. In the rewarded path,
 * UIRewardVideoClick checks the Android rewarded zone and PlayV4VCAd mutes music through
 * SettingsManager. AdColony then calls back OnV4VCResult, which grants gold through
 * SaveVideoReward and turns music back on. Each time an ad is shown, its time is saved under a
 * string key through SaveManager, and ShouldShowAd reads that key back to limit ads by hours or
 * minutes.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdsManager : Singleton<AdsManager>
{
    public const string IOS_ZONE_INTERSITIAL = "YOUR_ADCOLONY_IOS_INTERSTITIAL_ZONE_ID";	// Videos. Includes v4vc
    public const string IOS_ZONE_REWARDED = "YOUR_ADCOLONY_IOS_REWARDED_ZONE_ID";
    public const string ANDROID_ZONE_INTERSITIAL = "YOUR_ADCOLONY_ANDROID_INTERSTITIAL_ZONE_ID";	// Videos. Includes v4vc
    public const string ANDROID_ZONE_REWARDED = "YOUR_ADCOLONY_ANDROID_REWARDED_ZONE_ID";
    public const string ADMOB_ANDROID_ID_GLOBAL_ANIM = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    public AdsManager()
    {
    }

    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }

    /// <summary>
    /// When true, closing an AdMob interstitial at once tries to show a Unity ad as well (see
    /// OnInterstisialsClosed); it starts false.
    /// </summary>
    public bool CanShowVideo { get; set; }

    // Use this for initialization
    void Start()
    {
        InitializeAdColony();
        InitAdmob();
    }

    public void ShowAdmobIntersitial()
    {
        if (GoogleMobileAd.IsInterstitialReady)
        {
            // The time is saved before the ad is shown, so a later ShouldShowAd with this key
            // counts from this call even if the ad fails to open.
            SaveLastDateAdShown("last_ad_start_admob");
            GoogleMobileAd.ShowInterstitialAd();

            // Asks for the next interstitial straight after showing, so IsInterstitialReady can be
            // true again on a later call.
            GoogleMobileAd.LoadInterstitialAd();
        }
    }

    public void InitAdmob()
    {

        GoogleMobileAd.Init();
        GoogleMobileAd.SetInterstisialsUnitID(ADMOB_ANDROID_ID_GLOBAL_ANIM, null, null);

        GoogleMobileAd.LoadInterstitialAd();
        // These handlers are added with +=, so each extra InitAdmob call subscribes them once
        // more.
        GoogleMobileAd.OnInterstitialLoaded += OnInterstisialsLoaded;
        GoogleMobileAd.OnInterstitialOpened += OnInterstisialsOpen;
        GoogleMobileAd.OnInterstitialClosed += OnInterstisialsClosed;
    }

    void OnInterstisialsLoaded()
    {
    }

    void OnInterstisialsOpen()
    {
    }

    void OnInterstisialsClosed()
    {
        // This chains a Unity ad onto an AdMob one, saving its time under the Unity key.
        if (CanShowVideo)
        {
            ShowUnityAd("last_ad_start_unity");
        }
    }

    public void InitializeAdColony()
    {
        // The callbacks are set with = before Configure, which replaces any handler set earlier.
        AdColony.OnVideoFinished = OnVideoFinished;
        AdColony.OnV4VCResult = OnV4VCResult;

        // Only the two Android zone IDs are registered here; UIRewardVideoClick also asks only
        // about the Android rewarded zone.
        AdColony.Configure("version:1.0,store:google", "YOUR_ADCOLONY_APP_ID", new string[] { ANDROID_ZONE_INTERSITIAL, ANDROID_ZONE_REWARDED });
    }

    public void PlayAVideo(string zoneID)
    {
        // Play the next available video ad from anywhere in your application
        if (AdColony.IsVideoAvailable(zoneID))
        {
            Debug.Log("Play AdColony Video");
            // Music is muted only when a video really starts; OnVideoFinished turns it back on.
            Singleton<SettingsManager>.Instance.SetMusicPlay(false);
            AdColony.ShowVideoAd(zoneID);
        }
        else
        {
            Debug.Log("Video Not Available");
        }
    }

    // Returns true if a V4VC ad (rewarded video) is available
    public bool IsV4VCAvailable(string zoneID)
    {
        bool avail = AdColony.IsV4VCAvailable(zoneID);

        Debug.Log("IsV4VCAvailable is " + avail);
        return avail;
    }

    // Plays a rewarded video ad for the user, as denoted by zoneID.
    // Includes a pre-popup to warn the user it's about to play an ad if prePopup == true,
    //   and a post-popup afterwards to tell the user they've been awarded the currency,
    //   if postPopup == true.
    public void PlayV4VCAd(string zoneID, bool prePopup, bool postPopup)
    {
        if (AdColony.IsV4VCAvailable(zoneID))
        {

            Debug.Log("Play AdColony V4VC Ad");
            Singleton<SettingsManager>.Instance.SetMusicPlay(false);
            if (prePopup)
            {
                AdColony.OfferV4VC(postPopup, zoneID);
            }
            else
            {
                AdColony.ShowV4VC(postPopup, zoneID);
            }
        }
        else
        {
            // Turns music on even though nothing played, so a caller that muted it beforehand
            // still gets it back.
            Singleton<SettingsManager>.Instance.SetMusicPlay(true);
            Debug.Log("V4VC Ad Not Available");
        }


    }

    void OnV4VCResult(bool success, string name, int amount)
    {
        if (success)
        {
            Debug.Log("V4VC SUCCESS: " + "name = " + name + ", " + "amount = " + amount);
            // The amount reported by AdColony is added as gold; SaveVideoReward turns music back
            // on as its last step.
            SaveVideoReward(amount);
        }
        else
        {
            Singleton<SettingsManager>.Instance.SetMusicPlay(true);
            // This was a failure, and the user was not awarded the virtual currency.
            Debug.LogWarning("V4VC FAILED!");
        }
    }

    void OnVideoFinished(bool ad_was_shown)
    {
        // Runs whatever ad_was_shown is, so music comes back even when no ad played.
        Singleton<SettingsManager>.Instance.SetMusicPlay(true);
        Debug.Log("On Video Finished");
    }

    // Use this for intersitials for now
    public void ShowUnityAd(string saveLoc)
    {
        if (Advertisement.IsReady())
        {
            SaveLastDateAdShown(saveLoc);
            Advertisement.Show();
        }
    }

    void SaveVideoReward(int reward)
    {
        // Adds the gold to the current player first, so that RefreshStats and the popup after it
        // already show the new balance.
        Singleton<MenuManager>.Instance.CurrentPlayer.AddCoinToInstance(CoinType.GOLD, reward);
        Singleton<MenuManager>.Instance.RefreshStats();
        Singleton<PopupManager>.Instance.ShowPopupNotice(PopupType.NOTICE, string.Format("Transaction successful. \n {0} {1} has been added to your balance.", Helpers.GetTagByCoin(CoinType.GOLD), Helpers.GetAmountColored(CoinType.GOLD, reward)), "NOTICE", true);
        AnalyticsManager.NewDesignEvent("CompleteRewardedVideo");
        Singleton<SettingsManager>.Instance.SetMusicPlay(true);
    }

    public void UIRewardVideoClick()
    {
        // Set only when the rewarded zone reports an ad; otherwise the user gets the "no videos"
        // popup.
        bool hasClickedAd = false;

        if (IsV4VCAvailable(ANDROID_ZONE_REWARDED))
        {
            hasClickedAd = true;
            PlayV4VCAd(ANDROID_ZONE_REWARDED, false, false);
        }

        if (!hasClickedAd)
        {
            Singleton<PopupManager>.Instance.ShowPopupNotice(PopupType.NOTICE, "There are currently no videos available. Please check back later.", "NOTICE", true);
        }
    }

    public void ShowRevMobRewardedVideo()
    {
    }

    public void SaveLastDateIntersitialEndMission()
    {
        SaveManager.SetString("last_intersitial_end_mission", DateTime.Now.ToString());
    }

    public void SaveLastDateAdShown(string keyLoc)
    {
        // The time is written with the current culture's format, and ShouldShowAd reads it back
        // with DateTime.TryParse under that same culture.
        SaveManager.SetString(keyLoc, DateTime.Now.ToString());
    }

    public bool ShouldShowAd(string keyLoc, int amount, bool isHours)
    {
        DateTime lastDate = DateTime.MinValue;
        // If the key is missing, its value comes back as an empty string; TryParse then fails and
        // leaves lastDate at MinValue, so the first check always says yes.
        DateTime.TryParse(SaveManager.GetString(keyLoc, string.Empty), out lastDate);

        if (isHours)
        {
            // Example: last shown 90 minutes ago. With isHours and amount 2, TotalHours is 1.5,
            // below 2, so the result is false. With minutes and amount 60, 90 ≥ 60, so the result
            // is true.
            if (lastDate == DateTime.MinValue || (DateTime.Now - lastDate).TotalHours >= amount)
            {
                Debug.Log("Will show intersitial at " + keyLoc);
                return true;
            }
        }
        else if (lastDate == DateTime.MinValue || (DateTime.Now - lastDate).TotalMinutes >= amount)
        {
            Debug.Log("Will show intersitial at " + keyLoc);
            return true;
        }

        Debug.Log("Will NOT show intersitial at " + keyLoc);
        return false;
    }
}
