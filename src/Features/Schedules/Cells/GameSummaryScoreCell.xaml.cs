/*
 * Code-behind for a MAUI content view whose layout comes from its paired XAML.
 */
using CommunityToolkit.Maui.Views;

namespace LanvaNix.Features.Schedules.Cells;

public partial class GameSummaryScoreCell : ContentView
{
    public GameSummaryScoreCell()
    {
        // Builds the XAML-declared elements; they are null before this call.
        InitializeComponent();
    }
}
