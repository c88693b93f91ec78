namespace LanvaNix.Services.Models
{
	public class ImageUrls
	{
		public string Large { get; set; }
	}
}
