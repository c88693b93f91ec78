/*
 * Wraps an Event in a ValueChangedMessage so it can be sent through a CommunityToolkit messenger.
 */
using LanvaNix.Services.Models;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace LanvaNix.Features;

public class EventRsvpChangedMessage : ValueChangedMessage<Event>
{
    public EventRsvpChangedMessage(Event value) : base(value)
    { }
}
