namespace LanvaNix.Services.Models
{
	public class GalleryPhotoMediaRequest
	{
		public GalleryMedia GalleryPhoto { get; set; }
		public string PhotoGalleryId { get; set; }
	}
}
