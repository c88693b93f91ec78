/*
 * A view item with no members; its type alone selects RosterContactInfoSetToPrivateTemplate in the
 * roster selector.
 */
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Roster;

public class RosterContactInfoSetToPrivateViewItem : ViewItem
{
    
}
