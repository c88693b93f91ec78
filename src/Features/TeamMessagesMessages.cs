/*
 * Message types that carry a changed or newly created team message item through the messenger to
 * the team messages view model.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace LanvaNix.Features;

public class TeamMessagesUpdateItemMessage : ValueChangedMessage<TeamMessageItem>
{
    public TeamMessagesUpdateItemMessage(TeamMessageItem value) : base(value)
    {
    }
}

public class TeamMessagesNewItemMessage : ValueChangedMessage<TeamMessageItem>
{
    public TeamMessagesNewItemMessage(TeamMessageItem value) : base(value)
    {
    }
}
