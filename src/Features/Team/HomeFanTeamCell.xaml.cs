using CommunityToolkit.Maui.Behaviors;

using LanvaNix._Common;
using LanvaNix._Common.Cells.Components;
using LanvaNix.Services;

namespace LanvaNix.Features.Team;

public partial class HomeFanTeamCell : ContentView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="HomeFanTeamCell"/> class.
    /// </summary>
    public HomeFanTeamCell()
    {
        this.InitializeComponent();
    }
}
