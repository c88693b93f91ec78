/*
 * A MAUI content view whose visual content is loaded from its XAML markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
namespace LanvaNix.Features.Schedules.Cells
{
	public partial class EventHeaderDetailsCell : ContentView
	{
		public EventHeaderDetailsCell()
		{
			// Builds the XAML-declared elements, so they exist only after this call.
			InitializeComponent();
		}
	}
}
