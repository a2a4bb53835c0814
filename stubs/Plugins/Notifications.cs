// Stand-in for the Android notification plug-ins: only the members src calls; schedule and cancel are logged.
using System;

namespace Area730.Notifications
{
    public enum NotificationDefaults { All }

    public class NotificationBuilder
    {
        internal int id;
        internal string title;
        internal long delay;

        public NotificationBuilder(int id, string title, string body)
        {
            this.id = id;
            this.title = title;
        }

        public NotificationBuilder setTicker(string ticker) => this;
        public NotificationBuilder setDefaults(int defaults) => this;
        public NotificationBuilder setAlertOnlyOnce(bool once) => this;
        public NotificationBuilder setDelay(long milliseconds) { delay = milliseconds; return this; }
        public NotificationBuilder setDelay(TimeSpan delay) => setDelay((long)delay.TotalMilliseconds);
        public NotificationBuilder setLargeIcon(string icon) => this;
        public NotificationBuilder setRepeating(bool repeating) => this;
        public NotificationBuilder setAutoCancel(bool autoCancel) => this;
        public NotificationBuilder setGroup(string group) => this;
        public NotificationBuilder setInterval(long milliseconds) => this;
        public NotificationBuilder build() => this;
    }

    public static class AndroidNotifications
    {
        /// <summary>
        /// Only prints here, while the real plug-in schedules an Android notification; this stub
        /// also drops the body, ticker, icon and repeat settings.
        /// </summary>
        public static void scheduleNotification(NotificationBuilder n) =>
            Console.WriteLine($"[Notification] scheduled {n.id} \"{n.title}\" in {n.delay} ms");

        public static void cancelNotification(int id) => Console.WriteLine($"[Notification] cancelled {id}");
    }
}

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { }
}
