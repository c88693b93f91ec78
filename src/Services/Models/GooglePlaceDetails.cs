using System.Collections.Generic;

namespace LanvaNix.Services.Models
{
	public class GooglePlaceDetails
	{
		public string name { get; set; }
		public string FormattedAddress { get; set; }
		public List<GoogleAddressComponent> AddressComponents { get; set; }
		public GoogleGeometry Geometry { get; set; }
	}

	public class GoogleAddressComponent
	{
		public string LongName { get; set; }
		public string ShortName { get; set; }
		public List<string> Types { get; set; }
	}

	public class GoogleGeometry
	{
		public GoogleLocation Location { get; set; }
	}

	public class GoogleLocation
	{
		public double Lat { get; set; }
		public double Lng { get; set; }
	}
}
