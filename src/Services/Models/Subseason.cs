/*
 * A subseason of a Season; Current marks the present one.
 */
namespace LanvaNix.Services.Models
{
	public class Subseason
	{
		public bool Current { get; set; }
		public int Id { get; set; }
		public string Name { get; set; }
	}
}
