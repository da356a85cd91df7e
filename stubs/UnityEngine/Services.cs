// Stand-in of Unity's Analytics, Ads and IAP services for this project: analytics logs, ads are never ready, billing never pays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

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
        // Never ready; Show just logs (no video).
        public static bool IsReady() => false;
        public static void Show() => Debug.Log("Advertisement.Show default (not ready)");
    }
}

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { UserCancelled, PaymentDeclined }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    // The buyer's side of billing: the store reports each purchase back to it.
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void ProcessPurchase(string productId, string receipt);
        void OnPurchaseFailed(string productId, PurchaseFailureReason reason);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener) => listener.OnInitialized(new StoreController(listener));
    }

    // Billing stand-in: every purchase is declined, unless a test's own call sets TestPays.
    public class StoreController : IStoreController
    {
        public static bool TestPays;
        readonly IStoreListener listener;

        public StoreController(IStoreListener listener) { this.listener = listener; }

        public void InitiatePurchase(string productId)
        {
            Debug.Log("Purchasing: InitiatePurchase " + productId + (TestPays ? " (paid)" : " (not paid)"));
            if (TestPays) listener.ProcessPurchase(productId, "receipt-" + productId);
            else listener.OnPurchaseFailed(productId, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
