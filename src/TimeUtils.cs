/*
 * Formats time spans as rich-text strings with each unit letter shrunk to 75% size. Also converts
 * between DateTime and Unix epoch milliseconds, and computes times relative to the NKTimer
 * singleton's estimated server UTC. The remaining-time, elapsed-time and end-time helpers all read
 * ServerTimeUTC. The midnight and weekday helpers also add the daily reset offset from the game
 * config.
 */
using System;
using Renromex.Framework.LiNK.SKU;
using Renromex.Framework.Utils;
using UnityEngine;

public class TimeUtils
{
    private const int timeSymbolSize = 75;

    public TimeUtils()
    {
        
    }

    /// <summary>
    /// A span of a day or more is shown as weeks and days, or days and hours. A shorter span is
    /// shown as clock digits. For example, 1 day 3 hours gives 1d 3hrs, and 9 days 5 hours gives 1w
    /// 2d with the hours dropped.
    /// </summary>
    public static string TimeRemainingToTKFormat(TimeSpan t)
    {
        if (t.TotalDays >= 1)
        {
            string startSize = "<size=" + timeSymbolSize + "%>";
            string endSize = "<size=100%>";

            // days counts the whole days left after the whole weeks: 9.2 days gives weeks 1, and
            // (int)(9.2 - 7) = 2 days.
            int weeks = (int)(t.TotalDays / 7);
            int days = (int)(t.TotalDays - (weeks * 7));
            if (weeks >= 1)
            {
                return weeks + startSize + "w" + endSize + (days != 0 ? " " + days + startSize + "d" + endSize : string.Empty);
            }
            else
            {
                return days + startSize + "d" + endSize + (t.Hours != 0 ? " " + t.Hours + startSize + "hr" + (t.Hours >= 2 ? "s" : string.Empty) + endSize : string.Empty);
            }
        }
        if (t.TotalHours >= 1)
        {
            // This branch only runs for spans under a day, so 1 h 5 m 9 s gives 1:05:09.
            return string.Format("{0:0}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
        }
        if (t.TotalSeconds >= 1)
        {
            return string.Format("{0:0}:{1:00}", t.Minutes, t.Seconds);
        }
        // Spans under one second, including negative spans, end up here.
        return "0:00";
    }

    /// <summary>
    /// Weeks and days follow the same rules as above. Below a day, the span is shown as hours and
    /// minutes, minutes and seconds, or seconds alone, and a zero second unit is left out. For
    /// example, 2 h 0 m 30 s gives only 2hrs.
    /// </summary>
    public static string TimeRemainingToTKSentenceFormat(TimeSpan t)
    {
        string startSize = "<size=" + timeSymbolSize + "%>";
        string endSize = "<size=100%>";

        int weeks = (int)(t.TotalDays / 7);
        int days = (int)(t.TotalDays - (weeks * 7));
        if (weeks >= 1)
        {
            return weeks + startSize + "w" + endSize + (days != 0 ? " " + days + startSize + "d" + endSize : string.Empty);
        }
        else if (days >= 1)
        {
            return days + startSize + "d" + endSize + (t.Hours != 0 ? " " + t.Hours + startSize + "hr" + (t.Hours >= 2 ? "s" : string.Empty) + endSize : string.Empty);
        }
        else if (t.Hours >= 1)
        {
            return t.Hours + startSize + "hr" + (t.Hours >= 2 ? "s" : string.Empty) + endSize + (t.Minutes != 0 ? " " + t.Minutes + startSize + "m" + endSize : string.Empty);
        }
        else if (t.Minutes >= 1)
        {
            return t.Minutes + startSize + "m" + endSize + (t.Seconds != 0 ? " " + t.Seconds + startSize + "s" + endSize : string.Empty);
        }
        else if (t.Seconds >= 1)
        {
            return t.Seconds + startSize + "s" + endSize;
        }
        return "0s";
    }

    public static DateTime DateTimeFromEpochTime(double ticks)
    {
        // The argument counts milliseconds from the Unix epoch. The result's Kind is Unspecified,
        // and EpochTimeFromDateTime below reverses this using the same base.
        var epoch = new DateTime(1970, 1, 1);
        epoch = epoch.AddMilliseconds(ticks);
        return epoch;
    }

    public static double EpochTimeFromDateTime(DateTime dt)
    {
        var epoch = new DateTime(1970, 1, 1);
        return (dt.Subtract(epoch).TotalMilliseconds);
    }



    public static TimeSpan GetTimeRemainning(DateTime endTimeUTC)
   {
        // Positive while the end time is still ahead of server time, negative once it has passed.
        return endTimeUTC - ServerTimeUTC;
   }
   public static TimeSpan GetTimePast(DateTime endTimeUTC)
   {
       return ServerTimeUTC - endTimeUTC;
   }

   public static DateTime GetEndTimeUTC(TimeSpan duration)
   {
       return ServerTimeUTC + duration;
   }

   public static DateTime ServerTimeUTC
   {
       get 
       {
           
           return NKDontDestroySingleton<NKTimer>.getSingleton().EstimatedServerUTC;
       }
   }
    
   public static DateTime GetNextMidnightDateTime()
    {
        // Calculates the next midnight date and time based on server time.
        DateTime nextDt;

        // Calc next midnight
        nextDt = ServerTimeUTC.Subtract(ServerTimeUTC.TimeOfDay) + TimeSpan.FromHours(NKDontDestroySingleton<SKUSettingsManager>.getSingleton().GameConfig.dailyResetTimeUTCOffsetHours);

        // Today's midnight plus the reset offset may already be past. For example, an offset of 4
        // at server time 10:00 gives 04:00 today, which is past, so 24 hours are added to get
        // 04:00 tomorrow.
        if (nextDt > ServerTimeUTC)
        {
            return nextDt;
        }
        else
        {
            return nextDt + TimeSpan.FromHours(24f);
        }
    }

    public static DateTime GetNextWeekDateTime(DayOfWeek day)
    {
        DateTime nextMidnight = GetNextMidnightDateTime();
        // Adding 7 keeps the difference non-negative before the modulo. For example, a target of
        // Monday (1) with the next reset on Wednesday (3) gives (1 - 3 + 7) % 7 = 5 days, and the
        // same day gives 0.
        int daysToAdd = ((int)day - (int)nextMidnight.DayOfWeek + 7) % 7;

        return nextMidnight.AddDays(daysToAdd);
    }

    public static bool IsMinDate(DateTime date)
    {
        // Any date within a year of DateTime.MinValue counts, not only the exact minimum.
        return date < DateTime.MinValue.AddYears(1);
    }

}
