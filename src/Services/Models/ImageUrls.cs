namespace LanvaNix.Services.Models
{
	public class ImageUrls
	{
		public string Large { get; set; }
		public string Medium { get; set; }
		public string LargeSquare { get; set; }
		public string Small { get; set; }
	}
}
