namespace LanvaNix.Features.Team;

/// <summary>A team of the home list (TeamHomeItem).</summary>
public partial class HomeTeamCell : ContentView
{
    public HomeTeamCell()
    {
        InitializeComponent();
    }
}
