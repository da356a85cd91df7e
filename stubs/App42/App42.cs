// Stand-in for ShepHertz's App42 SDK as the game uses it (callback interface, logger, push result); no server is reached.
using UnityEngine;

namespace com.shephertz.app42.paas.sdk.csharp
{
    public interface App42CallBack
    {
        void OnSuccess(object response);
    }

    public static class App42Log
    {
        public static void Console(string msg) => Debug.Log("App42: " + msg);
    }
}

namespace com.shephertz.app42.paas.sdk.csharp.pushNotification
{
    // Push registration: with no server here, the device is registered at once and the callback
    // receives the registration as the service would return it.
    public static class App42Push
    {
        public static void RegisterDevice(string userName, string deviceToken, string deviceType, App42CallBack callBack)
        {
            callBack.OnSuccess(new PushNotification(userName, deviceToken, deviceType));
        }
    }
}

namespace com.shephertz.app42.paas.sdk.csharp.pushNotification
{
    // The result of a push registration: user, device token and device type.
    public class PushNotification
    {
        string userName, deviceToken, type;

        public PushNotification(string userName, string deviceToken, string type)
        {
            this.userName = userName;
            this.deviceToken = deviceToken;
            this.type = type;
        }

        public string GetUserName() => userName;
        public string GetDeviceToken() => deviceToken;
        // The device type (the SDK's own GetType, which hides object.GetType on this class).
        public new string GetType() => type;
    }
}

// Namespaces the game imports but takes nothing from; a namespace needs a type to exist in a referenced assembly.
namespace com.shephertz.app42.paas.sdk.csharp.storage { static class Placeholder { } }
namespace com.shephertz.app42.paas.sdk.csharp.social { static class Placeholder { } }
namespace com.shephertz.app42.paas.sdk.csharp.user { static class Placeholder { } }
namespace com.shephertz.app42.paas.sdk.csharp.geo { static class Placeholder { } }
