namespace LanvaNix.Services.Model
{
	public class ProfileImageRequest
	{
		public string FileType { get; set; }
		public string FileName { get; set; }
		public string Data { get; set; }
	}
}
