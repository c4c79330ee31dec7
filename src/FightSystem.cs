/*
 * Collects static fight helpers that work on the shared app.model state. The snapshot methods copy
 * a PlayerModel or an earlier FuturePlayer into a new FuturePlayer that has its own
 * FutureDifficultyModel and a timestamp. SubtractDifficulty and ShootWithPowerUp adjust
 * difficulty, wave size and ammo values in place. Local notifications are tracked in
 * WorldModel.notificationIds, a dictionary from slot to notification id that ScheduleNotification
 * fills. Two save formats exist: SaveNotificationIds stores one int per slot, and
 * SaveNotificationsIds and LoadNotificationsIds use a single delimited string.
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

public abstract class FightSystem : Utils
{
    /// <summary>
    /// The result is positive when dateToCheck is in the past and negative when it lies ahead. For
    /// example, a date 1.5 s ago gives 1500.
    /// </summary>
    private static double CompareDateWithNowInMilliseconds(DateTime dateToCheck)
    {
        var now = DateTime.Now;
        var elapsedMilliseconds = now - dateToCheck;
        return elapsedMilliseconds.TotalMilliseconds;
    }

    /// <summary>
    /// Returns true only when the date lies strictly ahead of now. A date equal to now gives 0, so
    /// it counts as not later.
    /// </summary>
    private static bool IsDateLaterThanNow(DateTime dateToCheck)
    {
        var elapsedMilliseconds = CompareDateWithNowInMilliseconds(dateToCheck);
        if (elapsedMilliseconds >= 0)
        {
            return false;
        }
        if (elapsedMilliseconds < 0)
        {
            return true;
        }
        return true;
    }




    /// <summary>
    /// Walks slots 0 through currentNotificationIdsIndex inclusive, so an index of 2 checks 0, 1
    /// and 2, and stores each id it finds under "notificationKey" plus the slot. Slots missing from
    /// the dictionary are skipped, which leaves any value stored earlier under that key. The
    /// checkpoint slot 2000 is reached only if the index is at least 2000, and notificationIds must
    /// be non-null.
    /// </summary>
    public static void SaveNotificationIds()
    {
        {
            for (int i = 0, cnt = app.model.WorldModel.currentNotificationIdsIndex + 1; i < cnt; i++)
            {
                int id;
                if (app.model.WorldModel.notificationIds.TryGetValue(i, out id))
                {
                    PlayerPrefsManager.StoreInt("notificationKey" + i, id);
                }
            }
        }
    }




    /// <summary>
    /// Writes only the power-up back to the live player; no other snapshot value is copied back.
    /// </summary>
    public static void CloneFuturePlayerStats(FuturePlayer futurePlayerModel)
    {
        app.model.PlayerModel.CurrentPowerUp = (PowerUpData)futurePlayerModel.CurrentPowerUp;
    }

    /// <summary>
    /// Maps live stats onto snapshot names: AttackRate to PistolReloadTime, the attack and
    /// guardians progression levels to the two expertise values, and AttackDamage to PistolDamage.
    /// HP, armor and ammo are not copied here, so they keep whatever a new FuturePlayer starts
    /// with.
    /// </summary>
    public static FuturePlayer ClonePlayerCurrentStats(PlayerModel playerModel)
    {
        FuturePlayer futurePlayerModel = new FuturePlayer();
        futurePlayerModel.CurrentPowerUp = (PowerUpData)playerModel.CurrentPowerUp;
        futurePlayerModel.PistolReloadTime = playerModel.AttackRate;
        futurePlayerModel.pistolExpertise = playerModel.AttackProgression.CurrentLevel;
        futurePlayerModel.PistolDamage = playerModel.AttackDamage;
        futurePlayerModel.PowerUpsExpertise = playerModel.GuardiansProgression.CurrentLevel;
        // A new difficulty object is filled field by field, so reassigning fields on the
        // snapshot's difficulty leaves the player's own model as it was.
        futurePlayerModel.difficultyModel = new FutureDifficultyModel();
        futurePlayerModel.difficultyModel.fightsToIncreaseZombiesInWave = playerModel.difficultyModel.fightsToIncreaseZombiesInWave;
        futurePlayerModel.difficultyModel.fightsToIncreaseTimeBetweenInFight = playerModel.difficultyModel.fightsToIncreaseTimeBetweenInFight;
        futurePlayerModel.difficultyModel.timeToIncrease = playerModel.difficultyModel.timeToIncrease;
        futurePlayerModel.difficultyModel.timeUntilNextFight = playerModel.difficultyModel.timeUntilNextFight;
        futurePlayerModel.difficultyModel.currentTimesToIncreaseIndex = playerModel.difficultyModel.currentTimesToIncreaseIndex;
        futurePlayerModel.difficultyModel.difficultyReducer = playerModel.difficultyModel.difficultyReducer;
        futurePlayerModel.difficultyModel.waveBaseSize = playerModel.difficultyModel.waveBaseSize;
        futurePlayerModel.difficultyModel.waveIncrement = playerModel.difficultyModel.waveIncrement;
        futurePlayerModel.difficultyModel.difficulty = playerModel.difficultyModel.difficulty;
        futurePlayerModel.difficultyModel.currentWaveSize = playerModel.difficultyModel.currentWaveSize;
        futurePlayerModel.difficultyModel.numberOfFights = playerModel.difficultyModel.numberOfFights;
        futurePlayerModel.difficultyModel.numberOfFightsWithoutTakingHit = playerModel.difficultyModel.numberOfFightsWithoutTakingHit;
        futurePlayerModel.difficultyModel.timeIndexCap = playerModel.difficultyModel.timeIndexCap;
        // The timestamp records when the snapshot was taken; the WithTime overloads replace it.
        futurePlayerModel.TimeStamp = DateTime.Now;
        return futurePlayerModel;
    }

    /// <summary>
    /// Copies one snapshot into another, including the HP, armor, ammo and remaining damage that
    /// the PlayerModel overload leaves out, and again builds a separate difficulty object.
    /// </summary>
    public static FuturePlayer ClonePlayerCurrentStats(FuturePlayer playerModel)
    {
        FuturePlayer futurePlayerModel = new FuturePlayer();
        futurePlayerModel.HP = playerModel.HP;
        futurePlayerModel.ArmorSlots = playerModel.ArmorSlots;
        futurePlayerModel.Armors = playerModel.Armors;
        futurePlayerModel.PowerUpsAmmo = playerModel.PowerUpsAmmo;
        futurePlayerModel.CurrentPowerUp = playerModel.CurrentPowerUp;
        futurePlayerModel.CurrentDamageLeftForAmmo = playerModel.CurrentDamageLeftForAmmo;
        futurePlayerModel.PowerUpsExpertise = playerModel.PowerUpsExpertise;
        futurePlayerModel.PistolReloadTime = playerModel.PistolReloadTime;
        futurePlayerModel.PistolDamage = playerModel.PistolDamage;
        futurePlayerModel.pistolExpertise = playerModel.pistolExpertise;
        futurePlayerModel.difficultyModel = new FutureDifficultyModel();
        futurePlayerModel.difficultyModel.fightsToIncreaseZombiesInWave = playerModel.difficultyModel.fightsToIncreaseZombiesInWave;
        futurePlayerModel.difficultyModel.fightsToIncreaseTimeBetweenInFight = playerModel.difficultyModel.fightsToIncreaseTimeBetweenInFight;
        futurePlayerModel.difficultyModel.timeToIncrease = playerModel.difficultyModel.timeToIncrease;
        futurePlayerModel.difficultyModel.timeUntilNextFight = playerModel.difficultyModel.timeUntilNextFight;
        futurePlayerModel.difficultyModel.currentTimesToIncreaseIndex = playerModel.difficultyModel.currentTimesToIncreaseIndex;
        futurePlayerModel.difficultyModel.difficultyReducer = playerModel.difficultyModel.difficultyReducer;
        futurePlayerModel.difficultyModel.waveBaseSize = playerModel.difficultyModel.waveBaseSize;
        futurePlayerModel.difficultyModel.waveIncrement = playerModel.difficultyModel.waveIncrement;
        futurePlayerModel.difficultyModel.difficulty = playerModel.difficultyModel.difficulty;
        futurePlayerModel.difficultyModel.currentWaveSize = playerModel.difficultyModel.currentWaveSize;
        futurePlayerModel.difficultyModel.numberOfFights = playerModel.difficultyModel.numberOfFights;
        futurePlayerModel.difficultyModel.numberOfFightsWithoutTakingHit = playerModel.difficultyModel.numberOfFightsWithoutTakingHit;
        futurePlayerModel.difficultyModel.timeIndexCap = playerModel.difficultyModel.timeIndexCap;
        futurePlayerModel.TimeStamp = DateTime.Now;
        return futurePlayerModel;
    }
    /// <summary>
    /// Produces the same clone, but with TimeStamp set to the given moment instead of now.
    /// </summary>
    public static FuturePlayer ClonePlayerCurrentStatsWithTime(PlayerModel playerModel, DateTime dateTime)
    {
        FuturePlayer futurePlayerModel = ClonePlayerCurrentStats(playerModel);
        futurePlayerModel.TimeStamp = dateTime;
        return futurePlayerModel;
    }
    public static FuturePlayer ClonePlayerCurrentStatsWithTime(FuturePlayer playerModel, DateTime dateTime)
    {
        FuturePlayer futurePlayerModel = ClonePlayerCurrentStats(playerModel);
        futurePlayerModel.TimeStamp = dateTime;
        return futurePlayerModel;
    }

    /// <summary>
    /// Scales difficulty by difficultyReducer and resets the no-hit streak. For example, difficulty
    /// 10 with a reducer of 0.8 becomes 8. The clamp acts only when the product is negative, as it
    /// would be with a negative reducer.
    /// </summary>
    public static void SubtractDifficulty(ref DifficultyModel difficultyModel)
    {
        difficultyModel.difficulty *= difficultyModel.difficultyReducer;
        if (difficultyModel.difficulty < 0)
            difficultyModel.difficulty = 0;
        difficultyModel.numberOfFightsWithoutTakingHit = 0;
    }

    public static void ShootWithPowerUp(ref EnemyModel enemyModel)
    {
    }

    public static void ShootWithPowerUp(ref EnemyModel enemyModel, ref PlayerModel playerModel)
    {
    }

    /// <summary>
    /// Example: 5 zombies hit for 8 leaves -3, so -3 is added to CurrentDamageLeftForAmmo and ammo
    /// is not touched. With 10 zombies and damage 4, 6 remain and damage-left drops by 4. If
    /// damage-left then goes below 0, one ammo is spent and damage-left is refilled to
    /// totalDamagePerAmmo. If that spend brings ammo to 0, the method returns instead, leaving
    /// damage-left negative.
    /// </summary>
    public static void ShootWithPowerUp(ref FutureZombiesWave zombiesWaveModel, ref FuturePlayer playerModel)
    {
        zombiesWaveModel.NumberOfZombies -= playerModel.currentPowerUp.damage;
        // This is the zombie count after the hit; a negative value is the damage that went beyond
        // the last zombie.
        float leftOverDamage = zombiesWaveModel.NumberOfZombies;
        if (leftOverDamage < 0)
        {
            playerModel.CurrentDamageLeftForAmmo += (int)leftOverDamage;
        }
        else if (leftOverDamage >= 0)
        {
            playerModel.CurrentDamageLeftForAmmo -= playerModel.currentPowerUp.damage;
            if (playerModel.CurrentDamageLeftForAmmo < 0)
            {
                playerModel.PowerUpsAmmo -= 1;
                if (playerModel.PowerUpsAmmo == 0)
                {
                    return;
                }
                playerModel.CurrentDamageLeftForAmmo = playerModel.currentPowerUp.totalDamagePerAmmo;
            }
        }
    }

    /// <summary>
    /// Each slot at currentNotificationIdsIndex holds one notification. Any id already in that slot
    /// is cancelled and removed before the new one is sent, so the Add below cannot meet a
    /// duplicate key. The dictionary stores the value SendCustom returns, and that stored value is
    /// what Cancel receives later.
    /// </summary>
    private static void ScheduleNotification(TimeSpan timeSpan, string title, string message)
    {
        if (app.model.WorldModel.notificationIds == null)
        {
            app.model.WorldModel.notificationIds = new Dictionary<int, int>();
        }


        int id;
        if (app.model.WorldModel.notificationIds.TryGetValue(app.model.WorldModel.currentNotificationIdsIndex, out id))
        {
            NotificationManager.Cancel(id);
            app.model.WorldModel.notificationIds.Remove(app.model.WorldModel.currentNotificationIdsIndex);
        }
        var notificationParams = new NotificationParams
        {
            Id = Random.Range(0, int.MaxValue),
            Delay = timeSpan,
            Title = title,
            Message = message,
            Ticker = message,
            Sound = true,
            Vibrate = true,
            Light = true,
            SmallIcon = NotificationIcon.Bell,
            SmallIconColor = new Color(0, 0.5f, 0),
            LargeIcon = "app_icon"
        };

        var notificationId = NotificationManager.SendCustom(notificationParams);
        app.model.WorldModel.notificationIds.Add(app.model.WorldModel.currentNotificationIdsIndex, notificationId);
    }

    /// <summary>
    /// Rebuilds notificationIds from the string written by SaveNotificationsIds. For example,
    /// "0,123;5,456;" gives {0:123, 5:456}, and the empty entry after the trailing ';' has no
    /// comma, so it is skipped. Non-numeric parts make Convert.ToInt32 throw, and a repeated key
    /// makes Add throw.
    /// </summary>
    public static void LoadNotificationsIds()
    {
        // The dictionary is replaced rather than merged, so ids held in memory before loading are
        // discarded.
        app.model.WorldModel.notificationIds = new Dictionary<int, int>();
        string preloadedNotifications = PlayerPrefsManager.GetStringInMemory(NotificationsSave.NotificationsIds.ToString(), Files.GameData);

        var notificationEntries = preloadedNotifications.Split(';');
        for (int i = 0; i < notificationEntries.Length; i++)
        {
            var keyValuePair = notificationEntries[i].Split(',');
            if (keyValuePair.Length > 1)
                app.model.WorldModel.notificationIds.Add(Convert.ToInt32(keyValuePair[0]), Convert.ToInt32(keyValuePair[1]));
        }
    }
    /// <summary>
    /// Writes each pair as "key,value;", the format LoadNotificationsIds parses; an empty
    /// dictionary stores an empty string. The string goes to the in-memory store before
    /// SaveAllInFile is called for GameData.
    /// </summary>
    public static void SaveNotificationsIds()
    {
        string notificationKeyValues = string.Empty;
        foreach (var keyValue in app.model.WorldModel.notificationIds)
        {
            notificationKeyValues += (string.Format("{0},{1};", keyValue.Key, keyValue.Value));
        }
        PlayerPrefsManager.StoreStringInMemory(NotificationsSave.NotificationsIds.ToString(), notificationKeyValues, Files.GameData);
        PlayerPrefsManager.SaveAllInFile(Files.GameData);
    }
}
