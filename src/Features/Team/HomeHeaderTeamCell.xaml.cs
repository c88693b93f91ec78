/*
 * Defines a reusable MAUI content view whose markup is compiled at build time, with no code-behind
 * logic.
 */
#nullable disable
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace LanvaNix.Features.Team;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HomeHeaderTeamCell : ContentView
{
    /// <summary>
    /// InitializeComponent builds the children declared in the paired XAML; without it the view
    /// stays empty.
    /// </summary>
    public HomeHeaderTeamCell() => InitializeComponent();
}
#nullable restore
