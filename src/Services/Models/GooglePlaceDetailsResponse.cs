namespace LanvaNix.Services.Models
{
	public class GooglePlaceDetailsResponse
	{
		public GooglePlaceDetails Result { get; set; }
		public string Status { get; set; }
	}
}
