/*
 * Registers the device with App42 push notifications when the game starts, using the active save
 * profile, the device's unique identifier and the platform name. UnityCallBack gets the result and
 * logs the registration's details, or the exception. The class also declares result codes and
 * retry and timing settings, with the counters stored as anti-cheat obscured ints.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Examples;

using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.social;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.geo;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;


public class UnityCallBack : App42CallBack
{
    public void OnSuccess(object response)
    {
        // The cast expects a PushNotification; any other response type throws InvalidCastException
        // here.
        PushNotification pushNotificationObj = (PushNotification)response;
        App42Log.Console("UserName is " + pushNotificationObj.GetUserName());
        App42Log.Console("Type is " + pushNotificationObj.GetType());
        App42Log.Console("DeviceToken is " + pushNotificationObj.GetDeviceToken());
    }

    public void OnException(Exception e)
    {
        App42Log.Console("Exception : " + e);
    }
}

public class CloudManager : Singleton<CloudManager>
{
    public const int maxRepeat = 5;
    private const int timeout = 15;

    public CloudResult CurrentResult { get; private set; }

    public enum CloudAction
    {
        ADD_USER
    }
    public enum CloudResult
    {
        OK,
        IN_PROGRESS,
        ERROR,
        /// <summary>
        /// Given explicit values so that an HTTP status such as 404 can be cast straight to the
        /// enum; OK, IN_PROGRESS and ERROR take 0, 1 and 2.
        /// </summary>
        ERROR_404 = 404,
        ERROR_400 = 400,
    }

    public class LocalUserData
    {
        public string Username { get; private set; }
    }

    /// <summary>
    /// ObscuredInt stores its value encrypted in memory, which makes it harder for memory editors
    /// to find or change.
    /// </summary>
    private ObscuredInt currentOperationTime;
    private ObscuredInt currentRetry;

    void Start()
    {
        App42Push.RegisterDevice(SaveManager.GetActiveProfile(), SystemInfo.deviceUniqueIdentifier, Application.platform.ToString(), new UnityCallBack());
    }
}
