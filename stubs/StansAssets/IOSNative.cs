// Stand-in for Stan's Assets' iOS Native notifications: permission requests and local notifications are logged.
using System;
using UnityEngine;

public class ISN_Singleton<T> : SA_Singleton<T> where T : MonoBehaviour
{
}

public class IOSNotificationController : ISN_Singleton<IOSNotificationController>
{
    public void RequestNotificationPermissions() => Debug.Log("IOSNative: request notification permissions");
}

public class ISN_LocalNotification
{
    readonly DateTime fireDate;
    readonly string message;
    readonly bool useSound;

    public ISN_LocalNotification(DateTime fireDate, string message, bool useSound)
    {
        this.fireDate = fireDate;
        this.message = message;
        this.useSound = useSound;
    }

    /// <summary>
    /// Nothing is handed to iOS, so the notification never fires, unlike iOS Native's Schedule.
    /// </summary>
    public void Schedule() => Debug.Log("IOSNative: schedule notification at " + fireDate + ": " + message + (useSound ? " (sound)" : ""));
}
