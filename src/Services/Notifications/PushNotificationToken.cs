/*
 * Holds a push token, its APNs counterpart and when it was created.
 */
using System;

namespace LanvaNix.Services.Notifications
{
    public class PushNotificationToken
    {
        public string Token { get; set; }
        public string ApnsToken { get; set; }
        public DateTimeOffset CreationDate { get; set; }
    }
}
