namespace Lanlezo.Core
{
    /// <summary>
    /// Local and push notifications: App waits for both policies to be loaded, then starts them.
    /// </summary>
    public class MobileNotification
    {
        public class NotificationData
        {
            public object NotificationPolicy;
            public object PushNotificationPolicy;
        }

        public class Repository
        {
            public NotificationData LocalNotificationData = new NotificationData();
        }

        public static MobileNotification Instance { get; private set; }

        public Repository LocalRepository { get; } = new Repository();

        public void InitNotification()
        {
        }
    }
}
