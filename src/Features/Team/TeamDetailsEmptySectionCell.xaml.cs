/*
 * Code-behind that only loads this empty-section cell's XAML layout.
 */
namespace LanvaNix.Features.Team;

public partial class TeamDetailsEmptySectionCell : ContentView
{
    public TeamDetailsEmptySectionCell()
    {
        InitializeComponent();
    }
}
