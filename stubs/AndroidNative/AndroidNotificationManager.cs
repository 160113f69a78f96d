// Stand-in for the Android native plug-in's local notifications: scheduled notifications are
// logged, never shown, so cancelling one has nothing to do.
using System;
using UnityEngine;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
    private int _lastId;

    // Returns the id that cancels the notification.
    public int ScheduleLocalNotification(string title, string message, int delaySeconds)
    {
        int id = ++_lastId;
        Debug.Log("Notification " + id + " at " + DateTime.Now.AddSeconds(delaySeconds) + ": " + title + " " + message);
        return id;
    }

    public void CancelLocalNotification(int id)
    {
    }
}
