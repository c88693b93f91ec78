namespace LanvaNix.Services.Models
{
	public class TeamGalleryPhoto
	{
		public DateTime CreatedOn { get; set; }
		public string Description { get; set; }
		public string SelfLocation { get; set; }
		public int PhotoGalleryId { get; set; }
	}
}
