/*
 * Code-behind that only loads this option cell's XAML layout.
 */
namespace LanvaNix.Features.Team;

public partial class TeamDetailsOption3Cell : ContentView
{
    public TeamDetailsOption3Cell()
    {
        InitializeComponent();
    }
}
