/*
 * Code-behind for a XAML content view that loads its markup when constructed.
 */
using LanvaNix.Features;

namespace LanvaNix.Features.Schedules.Cells;

public partial class CalendarTeamEventCell : ContentView
{
	public CalendarTeamEventCell()
	{
		InitializeComponent();
	}
}
