/*
 * Messenger message type that carries an Event as its Value.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

public class GameScoredMessage : ValueChangedMessage<Event>
{
    public GameScoredMessage(Event value) : base(value)
    {
    }
}
