/*
 * View item grouping a list of option items, rendered with the second option template.
 */
using System.Collections.Generic;
namespace LanvaNix.Features
{
	public class Group2TeamDetailOption : _Common.Cells.Models.ViewItem
    {
		public List<TeamDetailOptionItem> Items { get; set; }
    }
}
