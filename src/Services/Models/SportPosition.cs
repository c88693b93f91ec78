/*
 * A sport position's name and abbreviation.
 */
namespace LanvaNix.Services.Models
{
	public class SportPosition
	{
		public string Name { get; set; }
		public string Abbrev { get; set; }
	}
}
