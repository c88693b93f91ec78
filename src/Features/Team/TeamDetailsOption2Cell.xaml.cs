/*
 * Code-behind that only loads this option cell's XAML layout.
 */
namespace LanvaNix.Features.Team;

public partial class TeamDetailsOption2Cell : ContentView
{
    public TeamDetailsOption2Cell()
    {
        InitializeComponent();
    }
}
