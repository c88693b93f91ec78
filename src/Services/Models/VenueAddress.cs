/*
 * A venue's postal address, with Lat and Lng coordinates as doubles.
 */
namespace LanvaNix.Services.Models
{
	public class VenueAddress
	{
		public string City { get; set; }
		public string State { get; set; }
		public string PostalCode { get; set; }
		public string Address1 { get; set; }
		public string Country { get; set; }
		public double Lat { get; set; }
		public double Lng { get; set; }
	}
}
