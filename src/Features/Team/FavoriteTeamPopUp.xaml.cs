/*
 * Code-behind that only loads this pop-up view's XAML layout.
 */
namespace LanvaNix.Features.Team;

public partial class FavoriteTeamPopUp : ContentView
{
    public FavoriteTeamPopUp()
    {
        InitializeComponent();
    }
}
