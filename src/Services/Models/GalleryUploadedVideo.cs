namespace LanvaNix.Services.Models
{
	public class GalleryUploadedVideo : TeamGalleryVideo
	{
		public TeamGalleryVideo UploadedVideo { get; set; }
	}
}
