// Stand-in for the OneSignal push plug-in: keeps the handler, tags and options; the host delivers notifications (see README).
using System.Collections.Generic;
using UnityEngine;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    private static NotificationReceived Handler;

    public static Dictionary<string, string> Tags { get; } = new Dictionary<string, string>();
    public static bool Subscribed { get; private set; } = true;
    public static bool VibrateEnabled { get; private set; } = true;
    public static bool SoundEnabled { get; private set; } = true;

    /// <summary>
    /// AppId and GoogleProjectNumber are ignored here, while the real plug-in uses them to register
    /// the device with the OneSignal service; this stub keeps only the handler, for Deliver.
    /// </summary>
    public static void Init(string AppId, string GoogleProjectNumber, NotificationReceived InHandler)
    {
        Handler = InHandler;
        Debug.Log("OneSignal: initialised");
    }

    public static void SendTag(string Key, string Value)
    {
        Tags[Key] = Value;
        Debug.Log("OneSignal: tag " + Key + " = " + Value);
    }

    public static void SetSubscription(bool Enable)
    {
        Subscribed = Enable;
    }

    public static void EnableVibrate(bool Enable)
    {
        VibrateEnabled = Enable;
    }

    public static void EnableSound(bool Enable)
    {
        SoundEnabled = Enable;
    }

    /// <summary> Host side: a push notification arrives, as on a phone. </summary>
    public static void Deliver(string Message, Dictionary<string, object> AdditionalData, bool IsActive)
    {
        if (Handler == null)
        {
            Debug.Log("OneSignal: notification dropped (not initialised)");
            return;
        }
        if (!Subscribed)
        {
            Debug.Log("OneSignal: notification dropped (unsubscribed)");
            return;
        }
        Debug.Log("OneSignal: notification received: " + Message);
        Handler(Message, AdditionalData, IsActive);
    }
}
