/*
 * Code-behind that only loads this pop-up view's XAML layout.
 */
namespace LanvaNix.Features.Team;

public partial class FanPopUp : ContentView
{
    public FanPopUp()
    {
        InitializeComponent();
    }
}
