using System.Collections.Generic;

namespace LanvaNix.Services.Models
{
	public class GooglePlaceResponse
	{
		public string Status { get; set; }
		public List<GooglePlacePrediction> Predictions { get; set; }
	}
}
