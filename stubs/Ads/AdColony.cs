// Stand-in for the AdColony SDK: no video is available unless a test sets TestVideoAvailable; then a show reports a finished watch.
using System;
using UnityEngine;

public static class AdColony
{
    // Test hooks: a test sets these to make videos available and to choose the V4VC amount of gold paid on a watch.
    public static bool TestVideoAvailable;
    public static int TestV4VCAmount = 1;

    public static Action<bool> OnVideoFinished;
    public static Action<bool, string, int> OnV4VCResult;

    public static void Configure(string appVersion, string appId, params string[] zoneIds) =>
        Debug.Log("AdColony: configure " + appId + " zones " + string.Join(", ", zoneIds ?? new string[0]));

    public static bool IsVideoAvailable(string zoneId) => TestVideoAvailable;

    public static bool IsV4VCAvailable(string zoneId) => TestVideoAvailable;

    public static void ShowVideoAd(string zoneId)
    {
        Debug.Log("AdColony: show video " + zoneId + (TestVideoAvailable ? "" : " (not available)"));
        OnVideoFinished?.Invoke(TestVideoAvailable);
    }

    // The pre-popup is taken as accepted.
    public static void OfferV4VC(bool postPopup, string zoneId) => ShowV4VC(postPopup, zoneId);

    public static void ShowV4VC(bool postPopup, string zoneId)
    {
        Debug.Log("AdColony: show V4VC " + zoneId + (TestVideoAvailable ? "" : " (not available)"));
        OnVideoFinished?.Invoke(TestVideoAvailable);
        if (TestVideoAvailable) OnV4VCResult?.Invoke(true, "Gold", TestV4VCAmount);
        else OnV4VCResult?.Invoke(false, "", 0);
    }
}
