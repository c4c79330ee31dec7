/*
 * Maintains the roulette spin count and its timed refills in app.model.rouletteModel. Spins refill
 * 5 at a time up to a cap. A schedule of future DateTimes, one per missing 5-spin step, is built
 * by SetFutureSpins and SetFutureSpinsFirstTime and written to the SpinsInfo store by
 * SaveSpinsFuture. Each call to CheckNextSpinFill counts one second and grants a refill when the
 * period is reached. On load, FindCurrentRouletteStats reads the schedule back, credits every
 * entry already due and restarts the timer from the last credited one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// General actions for controlling roulette spins.
/// </summary>
public abstract class RouletteSystem : Utils
{
    /// <summary>
    /// Counting stops at 50 spins. When the count reaches secondsToFillSpin, 5 spins are added, the
    /// first scheduled entry is dropped, the timer restarts from now and the schedule is saved.
    /// </summary>
    public static void CheckNextSpinFill()
    {
        if (app.model.rouletteModel.spinsLeft < 50)
        {
            CountSecondPassed();

            if (app.model.rouletteModel.secondsPassed >= app.model.rouletteModel.secondsToFillSpin)
            {
                app.InGamePlayNotify("Spins.Fill");
                AddSpins();

                app.model.rouletteModel.startedTime = DateTime.Now;
                app.model.rouletteModel.secondsPassed = 0;
                SaveSpinsFuture(app.model.rouletteModel.RouletteFutureSpins);
            }
        }
    }

    private static void CountSecondPassed()
    {
        app.model.rouletteModel.secondsPassed++;
    }

    /// <summary>
    /// Returns absolute seconds since startedTime, so a startedTime 30 s in the future also yields
    /// 30.
    /// </summary>
    public static double CalculateElapsedTimeToFillSpins()
    {
        double secondsPassed = 0;

        var timespan = DateTime.Now - app.model.rouletteModel.startedTime;
        secondsPassed = timespan.TotalSeconds;

        if (secondsPassed < 0)
            secondsPassed *= -1;

        return secondsPassed;
    }

    /// <summary>
    /// Seconds between now and a point 1200 s (20 min) after startedTime, folded positive: 300 s
    /// elapsed gives 900, and 1500 s elapsed gives 300.
    /// </summary>
    public static double CalculateTimeLeftForNextFill()
    {
        return Mathf.Abs((float)(DateTime.Now - app.model.rouletteModel.startedTime).TotalSeconds - 1200);
    }
    
    /// <summary>
    /// Adds 5 without passing rouletteMaxSpins: with a max of 50, 44 becomes 49 and 46 becomes 50.
    /// It then stores the count, removes the first scheduled entry and refreshes the HUD text. The
    /// schedule must be non-empty, or RemoveAt(0) throws ArgumentOutOfRangeException.
    /// </summary>
    public static void AddSpins()
    {
        //do not allow to add more then the max number of spins users can have
        if (app.model.rouletteModel.spinsLeft <= app.model.rouletteModel.rouletteMaxSpins - 5)
        {
            app.model.rouletteModel.spinsLeft += 5;
        }
        else
        {
            app.model.rouletteModel.spinsLeft = app.model.rouletteModel.rouletteMaxSpins;
        }

        string countSpins = "currentNumberOfSpins";
        PlayerPrefsManager.StoreInt(countSpins, app.model.rouletteModel.spinsLeft);

        app.model.rouletteModel.RouletteFutureSpins.RemoveAt(0);
        app.controller.rouletteController.SetSpinsLeftHUDText();
    }

    /// <summary>
    /// Same capping with a step of 20: with a max of 50, 25 becomes 45 and 35 becomes 50. Neither
    /// the count nor the schedule is saved here.
    /// </summary>
    public static void AddSpinsOnCheckPoint()
    {
        //do not allow to add more then the max number of spins users can have
        if (app.model.rouletteModel.spinsLeft <= app.model.rouletteModel.rouletteMaxSpins - 20)
        {
            app.model.rouletteModel.spinsLeft += 20;
        }
        else
        {
            app.model.rouletteModel.spinsLeft = app.model.rouletteModel.rouletteMaxSpins;
        }
    }

    /// <summary>
    /// Builds the whole missing schedule at once. With a max of 50 and 37 spins, the gap is 13, so
    /// ceil(13/5) = 3 entries are needed. An empty schedule first gets now + 1200 s, then each
    /// entry is the previous one plus secondsToFillSpin. If the schedule already covers the gap,
    /// only the spin count is stored in memory.
    /// </summary>
    public static void SetFutureSpinsFirstTime()
    {
        int spinsDifference = 0;
        spinsDifference = app.model.rouletteModel.rouletteMaxSpins - app.model.rouletteModel.spinsLeft;

        if (app.model.rouletteModel.RouletteFutureSpins == null)
            app.model.rouletteModel.RouletteFutureSpins = new List<DateTime>();

        // The schedule covers the gap when entries × 5 ≥ gap; for example, 2 entries cover a gap
        // of up to 10.
        if (app.model.rouletteModel.RouletteFutureSpins.Count * 5 < spinsDifference)
        {
            double numberOfRoundsForCompleteSpins = Mathf.Ceil(spinsDifference / 5f);

            int roundsToFill = (int)Mathf.Ceil(spinsDifference / 5f);
            DateTime newTime = DateTime.Now.Subtract(new TimeSpan(0, roundsToFill * 20, 0));

            double remainTime = 1200;

            if (remainTime < 0)
                remainTime *= -1;

            // 1200 s splits into 20 minutes and 0 seconds for the first entry's TimeSpan.
            var seconds = remainTime % 60;
            var minutes = remainTime / 60;

            app.model.rouletteModel.startedTime = DateTime.Now;
            // Adds the entries the schedule lacks, one per round, starting 1200 s from now or from
            // the last existing entry.
            for (int i = app.model.rouletteModel.RouletteFutureSpins.Count; i < numberOfRoundsForCompleteSpins; i++)
            {
                if (app.model.rouletteModel.RouletteFutureSpins.Count == 0)
                {
                    var firstRefillTime = app.model.rouletteModel.startedTime.Add(new TimeSpan(0, Convert.ToInt32(minutes), Convert.ToInt32(seconds)));
                    app.model.rouletteModel.RouletteFutureSpins.Add(firstRefillTime);
                }
                else
                {
                    app.model.rouletteModel.RouletteFutureSpins.Add(
                        app.model.rouletteModel.RouletteFutureSpins[
                            app.model.rouletteModel.RouletteFutureSpins.Count - 1]
                        .Add(new TimeSpan(0, 0, (int)app.model.rouletteModel.secondsToFillSpin)));
                }
            }


            var timeToFill = (numberOfRoundsForCompleteSpins - 1) * 1200 + remainTime;
            if (timeToFill < 0)
                timeToFill *= -1;

            SaveSpinsFuture(app.model.rouletteModel.RouletteFutureSpins);
        }
        else
        {
            string countSpins = "currentNumberOfSpins";
            PlayerPrefsManager.StoreIntInMemory(countSpins, app.model.rouletteModel.spinsLeft, Files.SpinsInfo);
        }
    }

    /// <summary>
    /// Adds at most one schedule entry per call. The first entry is the time left on the running
    /// timer, counted from now; each later entry is the previous one plus secondsToFillSpin. It
    /// then schedules a notification for when all spins are back and saves the schedule.
    /// </summary>
    public static void SetFutureSpins()
    {
        int spinsDifference = 0;
        spinsDifference = app.model.rouletteModel.rouletteMaxSpins - app.model.rouletteModel.spinsLeft;

        //initialize the list
        if (app.model.rouletteModel.RouletteFutureSpins == null)
            app.model.rouletteModel.RouletteFutureSpins = new List<DateTime>();

        //clever way to not set the date for the first time
        if (app.model.rouletteModel.spinsLeft == 49)
        {
            // Only the first spin spent from a full 50 restarts the timer; at lower counts the
            // running timer is kept.
            app.model.rouletteModel.startedTime = DateTime.Now;
        }

        if (app.model.rouletteModel.RouletteFutureSpins.Count * 5 < spinsDifference)
        {
            //find out how many spins should exist in the future
            double numberOfRoundsForCompleteSpins = Mathf.Ceil(spinsDifference / 5f);

            double remainTime = CalculateElapsedTimeToFillSpins();

            // Time left on the running timer: with secondsToFillSpin 1200 and 300 s elapsed, 900 s
            // remain. An overrun is made positive.
            remainTime = app.model.rouletteModel.secondsToFillSpin - remainTime;

            if (remainTime < 0)
                remainTime *= -1;

            var seconds = remainTime % 60;
            // The (int) cast drops the fractional minutes and seconds carries the remainder: 900
            // gives 15 min 0 s, and 930 gives 15 min 30 s.
            var minutes = remainTime / 60;

            if (app.model.rouletteModel.RouletteFutureSpins.Count == 0)
            {
                var firstRefillTime = DateTime.Now.Add(new TimeSpan(0, (int)minutes, Convert.ToInt32(seconds)));
                app.model.rouletteModel.RouletteFutureSpins.Add(firstRefillTime);
            }
            else
            {
                app.model.rouletteModel.RouletteFutureSpins.Add
                    (app.model.rouletteModel.RouletteFutureSpins[
                        app.model.rouletteModel.RouletteFutureSpins.Count - 1]
                    .Add(new TimeSpan(0, 0, (int)app.model.rouletteModel.secondsToFillSpin)));
            }

            // Time until the gap is fully covered: the rest of the current period plus 1200 s per
            // further round. With 3 rounds and 900 s left, that is 2 × 1200 + 900 = 3300 s.
            var timeToFill = (numberOfRoundsForCompleteSpins - 1) * 1200 + remainTime;
            if (timeToFill < 0)
                timeToFill *= -1;

            app.controller.InGameController.CreateSpinsNotification(new TimeSpan(0, 0, Convert.ToInt32(timeToFill)));
            SaveSpinsFuture(app.model.rouletteModel.RouletteFutureSpins);
        }
        else
        {
            //save in memory
            string countSpins = "currentNumberOfSpins";
            PlayerPrefsManager.StoreIntInMemory(countSpins, app.model.rouletteModel.spinsLeft, Files.SpinsInfo);
        }
    }

    public static void SaveCurrentSpins()
    {
    }

    //save on memory
    public static void SaveSpinsFuture(List<DateTime> dates)
    {
        // Writes each date under spinsDates0, spinsDates1 and so on, plus the spin count,
        // startedTime and the entry count, then flushes SpinsInfo to file. Dates use
        // culture-dependent DateTime.ToString, which LoadSpinsFuture reads back with
        // DateTime.Parse. Keys left over from a longer earlier save stay in the store but are
        // ignored, because spinsDatesLength bounds the read.
        int i;
        int count = dates.Count;

        string spinsDates = "spinsDates";
        string countSpins = "currentNumberOfSpins";

        for (i = 0; i < count; i++)
        {
            PlayerPrefsManager.StoreStringInMemory(spinsDates + i, dates[i].ToString(), Files.SpinsInfo);
        }

        PlayerPrefsManager.StoreIntInMemory(countSpins, app.model.rouletteModel.spinsLeft, Files.SpinsInfo);
        PlayerPrefsManager.StoreStringInMemory("startedTime", app.model.rouletteModel.startedTime.ToString(),
                                               Files.SpinsInfo);
        // After the loop i equals the number of dates written.
        PlayerPrefsManager.StoreIntInMemory("spinsDatesLength", i, Files.SpinsInfo);

        PlayerPrefsManager.SaveAllInFile(Files.SpinsInfo);
    }

    //load on memory
    public static List<DateTime> LoadSpinsFuture()
    {
        // Returns an empty list, without touching the model, when nothing was ever saved.
        // Otherwise it also restores startedTime and spinsLeft as side effects.
        if (!PlayerPrefsManager.Exists("spinsDatesLength", Files.SpinsInfo))
            return new List<DateTime>();

        int totalSpins = PlayerPrefsManager.GetIntInMemory("spinsDatesLength", Files.SpinsInfo);
        string spinsDates = "spinsDates";
        string countSpins = "currentNumberOfSpins";

        List<DateTime> dates = new List<DateTime>();
        for (int i = 0; i < totalSpins; i++)
        {
            dates.Add(DateTime.Parse(PlayerPrefsManager.GetStringInMemory(spinsDates + i, Files.SpinsInfo)));
        }
        string spinsStartTime = PlayerPrefsManager.GetStringInMemory("startedTime", Files.SpinsInfo);

        // A stored value shorter than two characters counts as absent, and the model keeps its
        // startedTime.
        if (spinsStartTime.Length > 1)
        {
            app.model.rouletteModel.startedTime = DateTime.Parse(spinsStartTime);
        }

        app.model.rouletteModel.spinsLeft = PlayerPrefsManager.GetIntInMemory(countSpins, Files.SpinsInfo);
        // A stored count of 0 with no schedule is treated as a fresh save and reset to 50 spins.
        if (app.model.rouletteModel.spinsLeft == 0 && dates.Count == 0)
            app.model.rouletteModel.spinsLeft = 50;

        return dates;
    }

    /// <summary>
    /// Deletes every key that SaveSpinsFuture writes, using the stored length to find the date
    /// keys.
    /// </summary>
    public static void EmptySpinsFuture()
    {
        int totalSpins;
        if (PlayerPrefsManager.Exists("spinsDatesLength", Files.SpinsInfo))
            totalSpins = PlayerPrefsManager.GetIntInMemory("spinsDatesLength", Files.SpinsInfo);
        else
            totalSpins = 0;

        string spinsDates = "spinsDates";
        string countSpins = "currentNumberOfSpins";

        for (int i = 0; i < totalSpins; i++)
        {
            PlayerPrefsManager.DeleteTag(spinsDates + i, Files.SpinsInfo);
        }

        PlayerPrefsManager.DeleteTag("startedTime", Files.SpinsInfo);
        PlayerPrefsManager.DeleteTag(countSpins, Files.SpinsInfo);
        PlayerPrefsManager.DeleteTag("spinsDatesLength", Files.SpinsInfo);
    }

    /// <summary>
    /// Counts the leading schedule entries already due, stopping at the first future one: [past,
    /// past, future] gives 2, which credits 10 spins.
    /// </summary>
    public static void FindCurrentRouletteStats()
    {
        app.model.rouletteModel.RouletteFutureSpins = LoadSpinsFuture();

        int spinsToBeAdded = 0;
        for (int i = 0; i < app.model.rouletteModel.RouletteFutureSpins.Count; i++)
        {
            if (app.model.rouletteModel.RouletteFutureSpins[i] <= DateTime.Now)
            {
                spinsToBeAdded = i + 1;
            }
            else
            {
                break;
            }
        }

        //because a bug
        if (app.model.WorldModel.notificationIds == null)
        {
            app.model.WorldModel.notificationIds = new Dictionary<int, int>();
        }

        // Read from memory, which LoadSpinsFuture has just filled; with an empty schedule the
        // block below is skipped.
        int currentSpins = PlayerPrefsManager.GetIntInMemory("currentNumberOfSpins", Files.SpinsInfo);

        if (app.model.rouletteModel.RouletteFutureSpins.Count > 0)
        {
            app.model.rouletteModel.spinsLeft = currentSpins + (spinsToBeAdded * 5);

            // At the cap the refill clock is left alone; otherwise the seconds since the last
            // refill granted carry over to CheckNextSpinFill.
            if (app.model.rouletteModel.spinsLeft >= 50)
            {
                app.model.rouletteModel.spinsLeft = 50;
            }
            else
            {
                // startedTime moves to the last due entry, so time since then counts toward the
                // next refill: if that entry was 400 s ago, secondsPassed starts at 400.
                if (spinsToBeAdded > 0)
                    app.model.rouletteModel.startedTime = app.model.rouletteModel.RouletteFutureSpins[spinsToBeAdded - 1];
                app.model.rouletteModel.secondsPassed = CalculateElapsedTimeToFillSpins();
            }

            // Credited entries are removed from the front before the schedule is saved again.
            for (int i = 0; i < spinsToBeAdded; i++)
            {
                app.model.rouletteModel.RouletteFutureSpins.RemoveAt(0);
            }

            SaveSpinsFuture(app.model.rouletteModel.rouletteFutureSpins);
            SaveCurrentSpins();

            //cancel the notification making this feature obsolete
            if (app.model.WorldModel.notificationIds.ContainsKey(1000))
                Assets.SimpleAndroidNotifications.NotificationManager.Cancel(1000);
        }
    }
}
