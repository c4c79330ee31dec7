// Stand-in for the Simple Android Notifications plugin's NotificationManager: keeps the scheduled list and logs; the phone shows nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();

        public static int SendCustom(NotificationParams notificationParams)
        {
            Scheduled.Add(notificationParams);
            Debug.Log("Notification " + notificationParams.Id + " scheduled in " + notificationParams.Delay + ": " + notificationParams.Title + " - " + notificationParams.Message);
            return notificationParams.Id;
        }

        public static void Cancel(int id)
        {
            Scheduled.RemoveAll(p => p.Id == id);
            Debug.Log("Notification " + id + " cancelled");
        }

        public static void CancelAll()
        {
            Scheduled.Clear();
            Debug.Log("All notifications cancelled");
        }
    }
}
