namespace LanvaNix.Services.Models
{
	public class GalleryPhotoMediaRequest : BaseGalleryMediaRequest
	{
		public GalleryMedia GalleryPhoto { get; set; }
		public string PhotoGalleryId { get; set; }
	}
}
