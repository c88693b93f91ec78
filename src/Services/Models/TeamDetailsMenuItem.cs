/*
 * A team details menu entry holding only its display name.
 */
namespace LanvaNix.Services.Models
{
	public class TeamDetailsMenuItem
	{
		public string DisplayName { get; set; }
	}
}
