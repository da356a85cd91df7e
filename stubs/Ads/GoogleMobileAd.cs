// Stand-in for Stan's Assets' GoogleMobileAd (AdMob): no interstitial is ready unless a test sets TestInterstitialReady.
using System;
using UnityEngine;

public static class GoogleMobileAd
{
    // Test hook: a test sets this to make an interstitial ready.
    public static bool TestInterstitialReady;

    public static event Action OnInterstitialLoaded;
    public static event Action OnInterstitialOpened;
    public static event Action OnInterstitialClosed;

    public static bool IsInterstitialReady => TestInterstitialReady;

    public static void Init() => Debug.Log("GoogleMobileAd: init");

    public static void SetInterstisialsUnitID(string androidUnitId, string iosUnitId, string wp8UnitId) =>
        Debug.Log("GoogleMobileAd: interstitial unit " + androidUnitId);

    public static void LoadInterstitialAd()
    {
        Debug.Log("GoogleMobileAd: load interstitial" + (TestInterstitialReady ? "" : " (none available)"));
        if (TestInterstitialReady) OnInterstitialLoaded?.Invoke();
    }

    public static void ShowInterstitialAd()
    {
        Debug.Log("GoogleMobileAd: show interstitial" + (TestInterstitialReady ? "" : " (not ready)"));
        if (!TestInterstitialReady) return;
        OnInterstitialOpened?.Invoke();
        OnInterstitialClosed?.Invoke();
    }
}
