// Stand-in for the OneSignal push plug-in: the log levels and the notification-received handler
// that the platform contract (src/OneSignalPlatform.cs) names.
using System.Collections.Generic;

public class OneSignal
{
    public enum LOG_LEVEL
    {
        NONE,
        FATAL,
        ERROR,
        WARN,
        INFO,
        DEBUG,
        VERBOSE
    }

    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
}
