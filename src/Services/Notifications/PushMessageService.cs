/*
 * Turns raw push payloads into typed messages and raises MessageReceived, or raises MessageError
 * when conversion or a handler fails. A message can instead be parked under an event id with
 * DeferPushMessageUntil. Parked messages are later raised together by HandleDeferredPushMessages
 * or dropped by CancelDeferredPushMessages. The parked store lives only in memory and is emptied
 * on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Notifications.Messages;

namespace LanvaNix.Services.Notifications
{
    public class PushMessageService : IPushMessageService, IDisposable
    {
        protected DeferredPushMessageCollection DeferredPushMessages { get; }

        public PushMessageService()
        {
            DeferredPushMessages = new DeferredPushMessageCollection();
        }

        #region IDisposable

        public virtual void Dispose()
        {
            DeferredPushMessages.Clear();
        }

        #endregion

        #region IPushMessageService

        public virtual event EventHandler<PushNotificationMessage> MessageReceived;
        public event EventHandler<Exception> MessageError;

        /// <summary>
        /// Exceptions thrown by MessageReceived subscribers land in the same catch, so a throwing
        /// subscriber also makes this return false with a null message.
        /// </summary>
        public bool TryHandlePushMessage(Dictionary<object, object> payload, out PushNotificationMessage message)
        {
            try
            {
                message = payload?.AsObject<PushNotificationMessage>();
                InvokePushMessageReceived(message);
                return true;
            }
            catch (Exception e)
            {
                try
                {
                    // Serializing the payload for the error text can itself fail. That failure is
                    // reported on its own, and the original exception is raised without the
                    // payload text.
                    var payloadJson = JsonSerializer.Serialize(payload ?? new Dictionary<object, object>());
                    e = new Exception($"Error processing push payload: {payloadJson}", e);
                }
                catch (Exception ee)
                {
                    ee.ReportNonFatalException(nameof(TryHandlePushMessage));
                }

                MessageError?.Invoke(this, e);
            }

            message = null;
            return false;
        }

        /// <summary>
        /// Messages are grouped by event id. The set keeps one entry per instance, since messages
        /// compare by reference, and a null event id makes the dictionary throw.
        /// </summary>
        public virtual void DeferPushMessageUntil(PushNotificationMessage message, string eventId)
        {
            if (DeferredPushMessages.TryGetValue(eventId, out var messages))
            {
                messages.Add(message);
            }
            else
            {
                DeferredPushMessages.Add(eventId, new HashSet<PushNotificationMessage> { message });
            }
        }

        public virtual void HandleDeferredPushMessages(string eventId)
        {
            // Handlers must not defer to this same event id during the loop, because the set is
            // being enumerated. Raising order follows the set, not the order of deferral.
            if (DeferredPushMessages.TryGetValue(eventId, out var messages))
            {
                foreach (var message in messages)
                {
                    InvokePushMessageReceived(message);
                }

                DeferredPushMessages.Remove(eventId);
            }
        }

        public virtual void CancelDeferredPushMessages(string eventId)
        {
            DeferredPushMessages.Remove(eventId);
        }

        #endregion

        protected virtual void InvokePushMessageReceived(PushNotificationMessage message)
        {
            MessageReceived?.Invoke(this, message);
        }

        #region DeferredPushMessageCollection

        protected class DeferredPushMessageCollection : Dictionary<string, ISet<PushNotificationMessage>>
        {
        }

        #endregion
    }
}
