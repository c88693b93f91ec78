/*
 * Roster cell for a member lacking an email, laid out in XAML.
 */
namespace LanvaNix.Features.Roster.cells;

public partial class MemberMissingEmailCell : ContentView
{
    public MemberMissingEmailCell()
    {
        InitializeComponent();
    }
}
