/*
 * A gallery photo: description, self location, gallery id, thumbnails and user name, with a
 * CreatedOn beside the base CreatedAt.
 */
namespace LanvaNix.Services.Models
{
	public class TeamGalleryPhoto : TeamGalleryMedia
	{
		public DateTime CreatedOn { get; set; }
		public string Description { get; set; }
		public string SelfLocation { get; set; }
		public int PhotoGalleryId { get; set; }
		public int Id { get; set; }
		public ImageUrls Thumbnails { get; set; }
		public string UserName { get; set; }
	}
}
