/*
 * A venue by id and name, with its postal address.
 */
namespace LanvaNix.Services.Models
{
	public class Venue
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public VenueAddress Address { get; set; }
	}
}
