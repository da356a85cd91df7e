// Stand-in for Universal Google Analytics: the tracker (never null) logs each hit on one line, nothing is sent.
using UnityEngine;

namespace UniversalGoogleAnalytics
{
    public class GoogleAnalytics
    {
        public static readonly GoogleAnalytics gua = new GoogleAnalytics();

        public void sendEventHit(string eventCategory, string eventAction, string eventLabel, int eventValue) =>
            Debug.Log("GoogleAnalytics: event " + eventCategory + " " + eventAction + " " + eventLabel + " " + eventValue);

        public void sendItemHit(string transactionID, string itemName, double itemPrice, int itemQuantity, string itemCode, string itemCategory, string currencyCode) =>
            Debug.Log("GoogleAnalytics: item " + transactionID + " " + itemName + " " + itemPrice + " x" + itemQuantity + " " + itemCode + " " + itemCategory + " " + currencyCode);

        public void sendExceptionHit(string description, bool isFatal) =>
            Debug.Log("GoogleAnalytics: exception " + description + (isFatal ? " (fatal)" : ""));
    }
}
