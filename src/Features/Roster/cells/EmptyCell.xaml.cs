namespace LanvaNix.Features.Roster.cells;

/// <summary>The roster's empty state (binds the Roster.EmptyCell model).</summary>
public partial class EmptyCell : ContentView
{
    public EmptyCell()
    {
        InitializeComponent();
    }
}
