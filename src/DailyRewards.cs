/*
 * Tracks the daily login reward streak for the current daily-rewards event, up to MAX_DAYS claims.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Secure;
using System;
#pragma warning disable 67 //Disable event not used warnings

[Serializable]
public class DailyRewards
{
    [NonSerialized]
    [JsonIgnore]
    private PlayerProfile profile;

    [NonSerialized]
    [JsonIgnore]
    private SKUDailyRewardEvent currentMonthEvent;

    public const int MAX_DAYS = 24;
    
    public string currentEventID;        //Current event ID
    public int daysInARow;               //Number of days the player has consecutively logged on for
    public DateTime nextDayTime;         //The next time a reward is available

    public DailyRewards()
    {
    }

    public void Validate(PlayerProfile profile)
    {
        this.profile = profile;

    }

    public void CheckEvent()
    {
        // Looks up an event only when none is cached or the cached one is inactive, then takes the
        // first one returned.
        if (currentMonthEvent == null || !currentMonthEvent.IsActive())
        {
            List<SKUEvent> events = SKUSettings.Instance.GetEvents(SKUEventType.DailyRewards, true);
            if (events.Count > 0)
            {
                currentMonthEvent = (SKUDailyRewardEvent)events[0];
            }
        }

        if (currentMonthEvent == null)
            return;

        // A new event ID restarts the streak at zero and makes the first reward available
        // immediately.
        if (this.currentEventID != currentMonthEvent.id)
        {
            //Reset and set the new MonthlyRewardEvent ID
            this.currentEventID = currentMonthEvent.id;

            daysInARow = 0;
            this.nextDayTime = TimeUtils.ServerTimeUTC;
        }
    }

    public bool HasDailyReward()
    {
        CheckEvent();

        return currentMonthEvent != null && TimeUtils.ServerTimeUTC >= nextDayTime && !IsComplete();
    }

    public bool IsComplete()
    {
        return daysInARow >= MAX_DAYS;
    }

    /// <summary>
    /// Doesn't check HasDailyReward itself. The next reward opens at the next midnight, and within
    /// this class daysInARow is reset only when the event changes.
    /// </summary>
    public void ClaimDailyReward()
    {
        daysInARow++;
        nextDayTime = TimeUtils.GetNextMidnightDateTime();
    }
}
