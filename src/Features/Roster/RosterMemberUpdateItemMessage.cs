/*
 * Messenger message that carries one RosterPersona, held by the ValueChangedMessage base class.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
using LanvaNix.Services.Models;

namespace LanvaNix.Features.Roster;

public class RosterMemberUpdateItemMessage : ValueChangedMessage<RosterPersona>
{
	public RosterMemberUpdateItemMessage(RosterPersona value) : base(value)
    {
    }
}
