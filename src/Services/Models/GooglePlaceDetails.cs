namespace LanvaNix.Services.Models
{
	public class GooglePlaceDetails
	{
		public string name { get; set; }
		public string FormattedAddress { get; set; }
	}
}
