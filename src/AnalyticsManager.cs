/*
 * A static front end that sends game events to as many as three analytics services: GameAnalytics,
 * Unity Analytics and the Google Analytics client gua. Most methods wrap their calls in try/catch
 * and only log a warning, so an analytics error does not reach gameplay code. NewErrorEvent and
 * NewWarningEvent have no such guard. Not every method reaches every service: the first
 * NewTransaction reaches only GameAnalytics, while the receipt overload, the string NewDesignEvent
 * and AchievementTierCompleted skip it. Inside a method the calls run in order, so if an earlier
 * service throws, the later ones for that event are skipped.
 */
using System;
using UnityEngine;
using UniversalGoogleAnalytics;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticsManager
{

    // Currency
    public const string STR_GOLD = "Gold";
    public const string STR_CASH = "Cash";

    // Flow types
    public const string STR_WEAPONS = "Weapons";
    public const string STR_ITEMS = "Items";
    public const string STR_BOOSTS = "Boosts";

    /// <summary>
    /// Sent as the cart type with each GameAnalytics business event from the first NewTransaction.
    /// </summary>
    public const string CART_STORE = "Main IAP Store";

    public AnalyticsManager() { }

    public static void NewTransaction(string itemId, decimal amount, string type, string currency)
    {
        try
        {
            // Casting the decimal to int drops the fraction toward zero, so an amount of 4.99 is
            // sent as 4.
            GameAnalyticsSDK.GameAnalytics.NewBusinessEvent(currency, (int)amount, type, itemId, CART_STORE);
        }
        catch (Exception e)
        {
            Debug.LogWarning("NewBusinessEventIOSAutoFetchReceipt: " + e.Message);
        }
    }

    public static void NewTransaction(string itemId, decimal amount, string type, string currency, string receipt)
    {
        try
        {
            // Unity Analytics gets the decimal amount unchanged. The Google Analytics item hit
            // gets it as a double, with the receipt as its first argument.
            Analytics.Transaction(itemId, amount, currency, receipt, null);
            GoogleAnalytics.gua.sendItemHit(receipt, itemId, (double)amount, 1, itemId, "IAP", currency);
        }
        catch (Exception e)
        {
            Debug.LogWarning("NewBusinessEventIOSAutoFetchReceipt: " + e.Message);
        }
    }

    public static void NewResourceEventSink(string currency, float amount, string itemType, string itemID)
    {
        try
        {
            // In GameAnalytics, the sink flow type marks currency the player spends or loses.
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSink, currency, amount, itemType, itemID);

            const string myEvent = "SinkCurrency";
            var parameters = new Dictionary<string, object>();
            parameters.Add("currency", currency);
            parameters.Add("itemType", itemType);
            parameters.Add("amount", amount);
            parameters.Add("itemID", itemID);
            Analytics.CustomEvent(myEvent, parameters);
            // The category is made from the currency, such as "SinkGold" for STR_GOLD, and the
            // float amount is cut to an int, so 2.7 is sent as 2.
            GoogleAnalytics.gua.sendEventHit("Sink" + currency, itemType, itemID, (int)amount);
        }
        catch (Exception e)
        {
            Debug.LogWarning("NewResourceEventSink: " + e.Message);
        }
    }

    public static void NewResourceEventSource(string currency, float amount, string itemType, string itemID)
    {
        try
        {
            // Same as NewResourceEventSink, but it uses the source flow type for currency the
            // player gains.
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, currency, amount, itemType, itemID);

            const string myEvent = "SourceCurrency";
            var parameters = new Dictionary<string, object>();
            parameters.Add("currency", currency);
            parameters.Add("itemType", itemType);
            parameters.Add("amount", amount);
            parameters.Add("itemID", itemID);
            Analytics.CustomEvent(myEvent, parameters);
            // The category becomes, for example, "SourceCash" for STR_CASH; the amount is cut to
            // an int as in the sink method.
            GoogleAnalytics.gua.sendEventHit("Source" + currency, itemType, itemID, (int)amount);
        }
        catch (Exception e)
        {
            Debug.LogWarning("NewResourceEventSource: " + e.Message);
        }
    }

    public static void NewProgressionEventComplete(string mapName, string difficulty, int questNumber)
    {
        try
        {
            const string myEvent = "MissionCompleted";
            var parameters = new Dictionary<string, object>();
            parameters.Add("mapName", mapName);
            parameters.Add("difficulty", difficulty);
            parameters.Add("questNumber", questNumber);
            Analytics.CustomEvent(myEvent, parameters);
            // Sends the same three values as the Unity event, with the complete status.
            GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, mapName, difficulty, questNumber);
            // Calling ToString on a string returns the same text, so difficulty is sent unchanged
            // as the label.
            GoogleAnalytics.gua.sendEventHit("MissionComplete", mapName, difficulty.ToString(), questNumber);
        }
        catch (Exception e)
        {
            Debug.LogWarning("NewProgressionEventComplete: " + e.Message);
        }
    }

    public static void NewProgressionEventFail(string mapName, string difficulty, int questNumber)
    {
        try
        {
            const string myEvent = "MissionFailed";
            var parameters = new Dictionary<string, object>();
            parameters.Add("mapName", mapName);
            parameters.Add("difficulty", difficulty);
            parameters.Add("questNumber", questNumber);
            Analytics.CustomEvent(myEvent, parameters);
            // The fail version of the progression event; apart from its status and names, it
            // matches NewProgressionEventComplete.
            GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail, mapName, difficulty, questNumber);
            GoogleAnalytics.gua.sendEventHit("MissionFail", mapName, difficulty.ToString(), questNumber);
        }
        catch (Exception e)
        {
            Debug.LogWarning("NewProgressionEventFail: " + e.Message);
        }
    }

    public static void NewDesignEvent(string eventName, int eventValue)
    {
        try
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("eventValue", eventValue);
            Analytics.CustomEvent(eventName, parameters);
            // Only this int overload sends a numeric design value to GameAnalytics.
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventName, eventValue);
            GoogleAnalytics.gua.sendEventHit("Design", eventName, null, eventValue);
        }
        catch (Exception e)
        {
            Debug.LogWarning("NewDesignEvent: " + e.Message);
        }
    }

    public static void NewDesignEvent(string eventName, string eventValue)
    {
        try
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("eventValue", eventValue);
            Analytics.CustomEvent(eventName, parameters);
            // The string goes as the Google Analytics label, and -1 fills the numeric value field
            // because there is no number.
            GoogleAnalytics.gua.sendEventHit("Design", eventName, eventValue, -1);
        }
        catch (Exception e)
        {
            Debug.LogWarning("NewDesignEvent: " + e.Message);
        }
    }

    public static void AchievementTierCompleted(string eventName, string id, int currentTier)
    {
        try
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            parameters.Add("currentTier", currentTier);
            Analytics.CustomEvent(eventName, parameters);
            // The Google Analytics category is always "AchievementTierCompleted", whatever
            // eventName is; eventName only names the Unity Analytics event.
            GoogleAnalytics.gua.sendEventHit("AchievementTierCompleted", id, null, currentTier);
        }
        catch (Exception e)
        {
            Debug.LogWarning("NewDesignEvent: " + e.Message);
        }
    }

    public static void NewDesignEvent(string eventName)
    {
        try
        {
            // A null parameter dictionary sends the event name alone, with no extra fields.
            Analytics.CustomEvent(eventName, null);
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventName);
            GoogleAnalytics.gua.sendEventHit("Design", eventName, null, -1);
        }
        catch (Exception e)
        {
            Debug.LogWarning("NewDesignEvent: " + e.Message);
        }
    }

    public static void NewErrorEvent(string message)
    {
        // Not wrapped in try/catch, so an exception from either service reaches the caller.
        GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GA_Error.GAErrorSeverity.GAErrorSeverityError, message);
        GoogleAnalytics.gua.sendExceptionHit(message, false);
    }

    public static void NewWarningEvent(string message)
    {
        GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GA_Error.GAErrorSeverity.GAErrorSeverityWarning, message);
        // Errors and warnings are sent the same way to Google Analytics; only the GameAnalytics
        // severity differs.
        GoogleAnalytics.gua.sendExceptionHit(message, false);
    }
}
