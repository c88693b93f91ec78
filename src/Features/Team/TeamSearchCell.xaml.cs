/*
 * Code-behind for the team search row, whose constructor only loads its XAML layout.
 */
namespace LanvaNix.Features.Team;

public partial class TeamSearchCell : ContentView
{
    public TeamSearchCell()
    {
        InitializeComponent();
    }
}
