/*
 * Plain data holder pairing a notification's integer id with its string payload.
 */
namespace Assets.SimpleAndroidNotifications.Data
{
    public class NotificationCallback
    {
        public int Id;
        public string Data;

        public NotificationCallback()
        {
        }
    }
}
