namespace LanvaNix.Services.Models
{
	public class GalleryMedia
	{
		public string Description { get; set; }
		public string Filename { get; set; }
		public string S3Key { get; set; }
	}
}
