/*
 * Tracks a one-day checkpoint stay through static helpers that share app.model.WorldModel.
 * SetFutureCheckPointExit records the entry time in memory and in storage, then schedules a local
 * notification for 24 hours later under the reserved dictionary key 2000. IsCheckpointTimeOver
 * later reloads that stored time and reports whether a full day has passed, deleting the stored
 * key once it has. CalculateSecondsSinceEnteringCheckPoint reads only the in-memory time, so one
 * of the first two must have run for it to give a meaningful value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public abstract class CheckpointSystem : Utils
{

 public static void LeaveCheckPoint()
    {
      
    }

    public static void SetFutureCheckPointExit()
    {
        app.model.WorldModel.timeEnteredCheckPoint = DateTime.Now;
        PlayerPrefsManager.StoreString("timeEnteredCheckPoint", app.model.WorldModel.timeEnteredCheckPoint.ToString());
        // TimeSpan normalises 86400 seconds (24*60*60) to exactly one day, matching the AddDays(1)
        // in IsCheckpointTimeOver.
        ScheduleCheckpointNotification(new TimeSpan(0,0,(24*60)*60));
    }

    public static void CreateExitCheckPointNotification()
    {
    }

    public static bool IsCheckpointTimeOver()
    {
        if(!ES2.Exists("timeEnteredCheckPoint"))
        {
            app.model.WorldModel.timeEnteredCheckPoint = DateTime.Now;
            return false;
        }
        // The time was stored with ToString, so this parse round-trips only to whole seconds and
        // only under the same culture settings.
        app.model.WorldModel.timeEnteredCheckPoint = DateTime.Parse(PlayerPrefsManager.GetStringInMemory("timeEnteredCheckPoint", Files.GameData));
        DateTime exitTime = app.model.WorldModel.timeEnteredCheckPoint.AddDays(1);
        if(exitTime < DateTime.Now)
        {
            ES2.Delete("timeEnteredCheckPoint");
            return true;
        }

        return false;
    }

    public static double CalculateSecondsSinceEnteringCheckPoint()
    {
        return (DateTime.Now.Subtract(app.model.WorldModel.timeEnteredCheckPoint)).TotalSeconds;
    }

    public static void ScheduleCheckpointNotification(TimeSpan timeSpan)
    {
        if (app.model.WorldModel.notificationIds == null)
        {
            app.model.WorldModel.notificationIds = new Dictionary<int, int>();
        }

        DateTime fireTime = DateTime.Now.Add(timeSpan);
        TimeSpan newNotificationTimeSpan = fireTime - DateTime.Now;

        int id;
        // Key 2000 holds the checkpoint notification. Any earlier one is cancelled and removed
        // first, so at most one stays scheduled and the Add below cannot hit a duplicate key.
        if (app.model.WorldModel.notificationIds.TryGetValue(2000, out id))
        {
            NotificationManager.Cancel(id);
            app.model.WorldModel.notificationIds.Remove(2000);
        }

        var notificationParams = new NotificationParams
            {
                Id = Random.Range (0, int.MaxValue),
                Delay = newNotificationTimeSpan,
                Title = "The Checkpoint was overrun!",
                Message = "We'll have to keep moving if we want to survive!",
                Ticker = string.Empty,
                Sound = true,
                Vibrate = true,
                Light = true,
                SmallIcon = NotificationIcon.Bell,
                SmallIconColor = new Color(0, 0.5f, 0),
                LargeIcon = "app_icon"
            };

        var notificationId = NotificationManager.SendCustom (notificationParams);
        app.model.WorldModel.notificationIds.Add(2000, notificationId);
    }
    public static void CancelCheckpointNotification()
    {
    }

}
