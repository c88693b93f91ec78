namespace LanvaNix.Services.Models
{
	public class GooglePlacePrediction
	{
		public string PlaceId { get; set; }
		public GoogleStructuredFormatting StructuredFormatting { get; set; }
	}

	public class GoogleStructuredFormatting
	{
		public string MainText { get; set; }
		public string SecondaryText { get; set; }
	}
}
