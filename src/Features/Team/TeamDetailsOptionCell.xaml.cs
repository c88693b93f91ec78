/*
 * Code-behind that only loads this option cell's XAML layout.
 */
namespace LanvaNix.Features.Team;

public partial class TeamDetailsOptionCell : ContentView
{
    public TeamDetailsOptionCell()
    {
        InitializeComponent();
    }
}
