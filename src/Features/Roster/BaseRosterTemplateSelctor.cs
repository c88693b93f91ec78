/*
 * Picks the cell template for each roster list item by testing its runtime type and returning the
 * matching template property, and falls back to the inherited selector for any other item. Headers
 * get the inherited HeaderCellTemplate. A template property left unset makes its items receive
 * null.
 */
using Microsoft.Maui.Controls;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Roster;

public class BaseRosterTemplateSelctor : BaseStatTemplateSelctor 
{
    public DataTemplate TeamManagerToggleTemplate { get; set; }
    public DataTemplate PendingMembersTemplate { get; set; }
    public DataTemplate EmptyCellTemplate { get; set; }
    public DataTemplate ActiveMembersTemplate { get; set; }
    public DataTemplate RosterContactInfoSetToPrivateTemplate { get; set; }
    public DataTemplate RosterMemberMissingEmailTemplate { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        if (item is TeamManagerToggleViewItem)
        {
            return TeamManagerToggleTemplate;
        }
        
        if (item is EmptyCell)
        {
            return EmptyCellTemplate;
        }
        
        if (item is HeaderCellModel)
        {
            return HeaderCellTemplate;
        }

        // The missing-email and pending checks must stay above the RosterActiveMemberItem check.
        // Both types derive from it, so moving them below would give them ActiveMembersTemplate.
        if (item is RosterMemberMissingEmailItem)
        {
            return RosterMemberMissingEmailTemplate;
        }
        
        if (item is RosterPendingMemberItem)
        {
            return PendingMembersTemplate;
        }

        if (item is RosterActiveMemberItem)
        {
            return ActiveMembersTemplate;
        }

        if (item is RosterContactInfoSetToPrivateViewItem)
        {
            return RosterContactInfoSetToPrivateTemplate;
        }
        
        return base.OnSelectTemplate(item, container);
    }
}
