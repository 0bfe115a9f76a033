/*
 * Holds the reward list and the time at which all ticks should show.
 */
using System;

public class DailyLoginData
{
    public DailyLoginReward[] rewards;

    public DateTime timeWhenToShowAllTicks;
}
