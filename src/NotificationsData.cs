/*
 * Holds a crystal reward amount and a time-left float for each notification type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class NotificationsData
{
    public int freeCrystalsReward;
    public Dictionary<NotificationType, float> timeLeftToShowNotifications = new Dictionary<NotificationType, float>();
}
