/*
 * Frame-based cell whose constructor only loads its XAML-defined layout via InitializeComponent.
 */
namespace LanvaNix.Features.Schedules.Cells;

public partial class CalendarNextGameEventCell : Microsoft.Maui.Controls.Frame
{
	public CalendarNextGameEventCell()
	{
		InitializeComponent();
	}
}
