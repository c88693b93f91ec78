/*
 * Plain view item carrying an image, title, description and action text, shown when team details
 * have no options.
 */
using Microsoft.Maui.Controls;
namespace LanvaNix.Features
{
	public class EmptyTeamDetailOption : _Common.Cells.Models.ViewItem
	{
		public ImageSource ImageSource { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
		public string ActionText { get; set; }

	}
}
