namespace LanvaNix.Services.Models
{
	public class GalleryVideoMediaRequest
	{
		public GalleryMedia UploadedVideo { get; set; }
		public string VideoGalleryId { get; set; }
	}
}
