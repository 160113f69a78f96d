using UnityEngine;

namespace Assets.Game.Tools
{
    public static class NotificationHelper
    {
        private const string ReminderIdLabel = "ReminderNotificationId";

        /// <summary>
        /// The reminder comes a day after the last visit of the level map.
        /// </summary>
        private const int ReminderDelaySeconds = 24 * 60 * 60;

        /// <summary>
        /// Schedules the reminder to play, replacing the one scheduled before, so repeated visits
        /// leave a single reminder.
        /// </summary>
        public static void SheduleNotification()
        {
            var notifications = AndroidNotificationManager.instance;
            notifications.CancelLocalNotification(PlayerPrefs.GetInt(ReminderIdLabel, 0));
            int id = notifications.ScheduleLocalNotification(Language.Instance.InviteTitle, Language.Instance.InviteMessage, ReminderDelaySeconds);
            PlayerPrefs.SetInt(ReminderIdLabel, id);
            PlayerPrefs.Save();
        }
    }
}
