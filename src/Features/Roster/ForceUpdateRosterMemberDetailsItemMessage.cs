/*
 * Messenger message that carries a single bool, stored by the ValueChangedMessage base class.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace LanvaNix.Features.Roster;

public class ForceUpdateRosterMemberDetailsItemMessage : ValueChangedMessage<bool>
{
	public ForceUpdateRosterMemberDetailsItemMessage(bool value) : base(value)
    {
    }
}
