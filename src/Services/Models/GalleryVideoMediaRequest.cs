namespace LanvaNix.Services.Models
{
	public class GalleryVideoMediaRequest : BaseGalleryMediaRequest
	{
		public GalleryMedia UploadedVideo { get; set; }
		public string VideoGalleryId { get; set; }
	}
}
