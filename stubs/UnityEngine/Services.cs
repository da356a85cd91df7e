// Stand-in of Unity's Analytics, Ads and IAP services for this project: analytics logs, ads are never ready, billing never pays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            Debug.Log("Analytics.CustomEvent " + customEventName + " {" + data + "}");
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            Debug.Log("Analytics.Transaction " + productId + " " + amount + " " + currency);
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        // A test may set this to make an ad ready; Show then just logs (no video).
        public static bool TestReady;
        public static bool isInitialized => true;
        public static bool isSupported => true;
        public static bool IsReady() => TestReady;
        public static bool IsReady(string placementId) => TestReady;
        public static void Show() => Show(null);
        public static void Show(string placementId) => Debug.Log("Advertisement.Show " + (placementId ?? "default") + (TestReady ? "" : " (not ready)"));
    }
}

namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    // Billing stand-in: a purchase request is logged and never paid; the caller's own code decides what a test pays.
    public class StoreController : IStoreController
    {
        public void InitiatePurchase(string productId) => Debug.Log("Purchasing: InitiatePurchase " + productId + " (not paid)");
    }
}
