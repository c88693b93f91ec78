namespace LanvaNix.Services.Models
{
	public class Headshot
	{
		public ImageUrls ImageUrls { get; set; }
	}
}
