/*
 * Code-behind for a MAUI content view whose layout is declared in XAML.
 */
using Microsoft.Maui.Controls;

namespace LanvaNix.Features.Schedules.Cells;

public partial class EventAttendeesCollapse : ContentView
{
	public EventAttendeesCollapse()
	{
		// Builds the XAML-defined children; named elements are null until this runs.
		InitializeComponent();
	}
}
