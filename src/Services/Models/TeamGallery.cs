/*
 * Base gallery fields; photo and video galleries add their own timestamps.
 */
namespace LanvaNix.Services.Models
{
	public class TeamGallery
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public bool Primary { get; set; }
		public string GalleryConnectionId { get; set; }
	}
}
