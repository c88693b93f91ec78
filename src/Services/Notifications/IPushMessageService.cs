/*
 * Turns a received push payload into a typed message and hands it on.
 */
using System.Collections.Generic;
using LanvaNix.Services.Notifications.Messages;

namespace LanvaNix.Services.Notifications
{
	public interface IPushMessageService
	{
		bool TryHandlePushMessage(Dictionary<object, object> payload, out PushNotificationMessage message);
	}
}
