/*
 * An active-member item that adds an add-email command, error text and a link title; the roster
 * selector tests it before its base type.
 */
using Microsoft.Maui.Controls;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Roster;

public class RosterMemberMissingEmailItem : RosterActiveMemberItem
{
    public Command OnAddEmailClickCommand { get; set; }
    public string ErrorMessage { get; set; }
    public string LinkTitle { get; set; }
}
