/// <summary>
/// Per-platform OneSignal backend covering log levels, push registration, sending, fetching and
/// deleting tags, pause state, id availability and raising a received notification from its JSON
/// string. Every member returns void.
/// </summary>
public interface OneSignalPlatform
{
    void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);

    void RegisterForPushNotifications();

    void SendTag(string tagName, string tagValue);

    void SendTags(System.Collections.Generic.IDictionary<string, string> tags);

    void GetTags();

    void DeleteTag(string key);

    void DeleteTags(System.Collections.Generic.IList<string> keys);

    void OnApplicationPause(bool paused);

    void IdsAvailable();

    void FireNotificationReceivedEvent(string jsonString, OneSignal.NotificationReceived notificationReceived);
}
