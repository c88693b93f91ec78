/*
 * An active-member item that adds edit-email and resend-invite commands and an email address; the
 * roster selector tests it before its base type.
 */
using Microsoft.Maui.Controls;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Roster;

public class RosterPendingMemberItem : RosterActiveMemberItem
{
    public Command OnEditEmailClickCommand { get; set; }
    public Command OnResendInviteClickCommand { get; set; }
    public virtual string EmailAddress { get; set; }
}
