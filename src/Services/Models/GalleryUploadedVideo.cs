namespace LanvaNix.Services.Models
{
	public class GalleryUploadedVideo : TeamGalleryMedia
	{
		public TeamGalleryVideo UploadedVideo { get; set; }
	}
}
