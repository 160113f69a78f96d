// Stand-in for the Android native plug-in's local notifications: scheduled notifications are
// logged and kept in a list, never shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalNotification
{
    public int Id;
    public string Title;
    public string Message;
    public DateTime FireTime;
}

public class AndroidNotifications : SA_Singleton<AndroidNotifications>
{
    private readonly List<LocalNotification> _scheduled = new List<LocalNotification>();
    private int _lastId;

    public IReadOnlyList<LocalNotification> Scheduled
    {
        get { return _scheduled; }
    }

    // Returns the id that cancels the notification.
    public int ScheduleLocalNotification(string title, string message, int delaySeconds)
    {
        var notification = new LocalNotification
        {
            Id = ++_lastId,
            Title = title,
            Message = message,
            FireTime = DateTime.Now.AddSeconds(delaySeconds)
        };
        _scheduled.Add(notification);
        Debug.Log("Notification " + notification.Id + " at " + notification.FireTime + ": " + title + " " + message);
        return notification.Id;
    }

    public void CancelLocalNotification(int id)
    {
        _scheduled.RemoveAll(n => n.Id == id);
    }
}
