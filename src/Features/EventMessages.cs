using LanvaNix.Services.Models;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace LanvaNix.Features
{
    #region Event Messages
    /// <summary>
    /// An event has been added to the EventsOverview stored list
    /// </summary>
    public class EventAddedMessage : ValueChangedMessage<Event>
    {
        public EventAddedMessage(Event value) : base(value)
        { }
    }

    /// <summary>
    /// Used to send a message that an event has been changed, this message usually comes from the event details page when an edit has occured
    /// </summary>
    public class EventChangedMessage : ValueChangedMessage<Event>
    {
        public EventChangedMessage(Event value) : base(value)
        { }
    }

    /// <summary>
    /// Used to send a message that an event has been deleted, this message usually comes from the event details page when an edit has occured
    /// </summary>
    public class EventDeletedMessage : ValueChangedMessage<Event>
    {
        public EventDeletedMessage(Event value) : base(value)
        { }
    }

    /// <summary>
    /// Used to send a message that an event serie has been added.
    /// </summary>
    public class EventSerieAddedMessage : ValueChangedMessage<SerieEvent>
    {
        public EventSerieAddedMessage(SerieEvent value) : base(value)
        { }
    }

    /// <summary>
    /// Used to send a message that an event serie has been updated
    /// </summary>
    public class EventSerieUpdatedMessage : ValueChangedMessage<SerieEvent>
    {
        public EventSerieUpdatedMessage(SerieEvent value) : base(value)
        { }
    }

    /// <summary>
    /// Used to send a message that an event serie has been deleted
    /// </summary>
    public class EventSerieDeletedMessage : ValueChangedMessage<SerieEvent>
    {
        public EventSerieDeletedMessage(SerieEvent value) : base(value)
        { }
    }
    #endregion
}
