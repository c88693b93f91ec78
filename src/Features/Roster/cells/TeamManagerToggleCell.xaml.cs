/*
 * Code-behind for a roster cell view whose constructor only loads its XAML layout.
 */
using LanvaNix._Common.Cells;
using LanvaNix._Common.Components;
using LanvaNix.Features.Roster;

namespace LanvaNix.Features.Roster.cells;

public partial class TeamManagerToggleCell : ContentView
{
	public TeamManagerToggleCell()
	{
		InitializeComponent();
	}
}
