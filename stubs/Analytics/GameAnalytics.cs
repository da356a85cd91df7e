// Stand-in for the GameAnalytics SDK: each event is logged on one line, nothing is sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType) =>
            Debug.Log("GameAnalytics: business " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType);

        public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) =>
            Debug.Log("GameAnalytics: resource " + flowType + " " + currency + " " + amount + " " + itemType + " " + itemId);

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus, string progression01, string progression02, int score) =>
            Debug.Log("GameAnalytics: progression " + progressionStatus + " " + progression01 + " " + progression02 + " " + score);

        public static void NewDesignEvent(string eventName) =>
            Debug.Log("GameAnalytics: design " + eventName);

        public static void NewDesignEvent(string eventName, float eventValue) =>
            Debug.Log("GameAnalytics: design " + eventName + " " + eventValue);

        public static void NewErrorEvent(GA_Error.GAErrorSeverity severity, string message) =>
            Debug.Log("GameAnalytics: error " + severity + " " + message);
    }

    public static class GA_Resource
    {
        public enum GAResourceFlowType { GAResourceFlowTypeSource, GAResourceFlowTypeSink }
    }

    public static class GA_Progression
    {
        public enum GAProgressionStatus { GAProgressionStatusComplete, GAProgressionStatusFail }
    }

    public static class GA_Error
    {
        public enum GAErrorSeverity { GAErrorSeverityWarning, GAErrorSeverityError }
    }
}
