namespace LanvaNix.Services.Models
{
	public class GooglePlaceDetailsResponse
	{
		public GooglePlaceDetails Result { get; set; }
	}
}
