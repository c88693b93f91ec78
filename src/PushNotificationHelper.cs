using LanvaNix.Services;
using LanvaNix.Services.Notifications;
using LanvaNix.Services.Notifications.Messages;

namespace LanvaNix
{
    public static class PushNotificationHelper
    {
        public static bool HandlePushMessage(Dictionary<object, object>? messagePayload)
        {
            if (messagePayload is null)
            {
                return false;
            }

            // Then parse it using the Push Message Service
            var pushMessageService = Locator.GetService<IPushMessageService>();
            if (pushMessageService.TryHandlePushMessage(messagePayload, out PushNotificationMessage message))
            {
                return true;
            }
            else
            {
                // We didn't get anything and don't know what to do with it.
                System.Diagnostics.Debug.WriteLine($"Could not handle push message '{messagePayload}'.");
            }

            return false;
        }
    }
}
