/*
 * An SKUEvent listed under dailyRewardEvents, adding no fields of its own.
 */
using System;

[Serializable]
public class SKUDailyRewardEvent : SKUEvent
{
}
