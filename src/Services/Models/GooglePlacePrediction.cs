namespace LanvaNix.Services.Models
{
	public class GooglePlacePrediction
	{
		public string PlaceId { get; set; }
	}
}
