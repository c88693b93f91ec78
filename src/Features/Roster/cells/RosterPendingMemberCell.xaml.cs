/*
 * Roster cell for a pending member, with its layout only in XAML.
 */
namespace LanvaNix.Features.Roster.cells;

public partial class RosterPendingMemberCell : ContentView
{
    public RosterPendingMemberCell()
    {
        InitializeComponent();
    }
}
