using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// Plain settings for one notification. Sound, vibration and light are on unless cleared. Other
    /// fields keep their type defaults, so Delay starts at zero.
    /// </summary>
    public class NotificationParams
    {
        public int Id; // Notification ID

        public TimeSpan Delay; // Pause before showing notification.

        public string Title; // Notifications title

        public string Message; // Message

        public string Ticker; // Message that shows above status bar.

        public NotificationIcon SmallIcon; // One of the icons, provided in plugin folder

        public Color SmallIconColor; // Tint color for small icon

        public string LargeIcon; // Large icon that will show on the right. Local path or URL.

        public bool Sound = true; // Play default notification sound

        public bool Vibrate = true; // Vibrate

        public bool Light = true; // Light.
    }
}
