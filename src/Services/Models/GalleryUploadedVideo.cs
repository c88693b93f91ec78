namespace LanvaNix.Services.Models
{
	public class GalleryUploadedVideo
	{
		public TeamGalleryVideo UploadedVideo { get; set; }
	}
}
