namespace LanvaNix.Services.Models
{
	public class TeamGalleryVideo
	{
		public string Description { get; set; }
		public string SelfLocation { get; set; }
		public int VideoGalleryId { get; set; }
	}
}
