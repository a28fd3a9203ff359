// Stand-in for the Android local notification plug-in: it keeps the pending notifications (delay,
// title, message, icon, colour) for the host to list instead of posting them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }

    public record Notification(TimeSpan Delay, string Title, string Message, NotificationIcon Icon, Color Color);

    public static class NotificationManager
    {
        public static readonly List<Notification> Pending = new List<Notification>();

        public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon) =>
            Pending.Add(new Notification(delay, title, message, smallIcon, smallIconColor));

        /// <summary>Takes the game's NotificationParams, whose fields are read by name.</summary>
        public static void SendCustom(dynamic notificationParams) =>
            Pending.Add(new Notification(notificationParams.Delay, notificationParams.Title, notificationParams.Message,
                notificationParams.SmallIcon, notificationParams.SmallIconColor));

        public static void CancelAll() => Pending.Clear();
    }
}
