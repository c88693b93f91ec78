/*
 * A part of a venue, tied to it by VenueId.
 */
namespace LanvaNix.Services.Models
{
	public class SubVenue
	{
		public string Name { get; set; }
		public int VenueId { get; set; }
		public int Id { get; set; }
	}
}
