namespace LanvaNix.Services.Model
{
	public class ProfileImage
	{

		public string ImageType { get; set; }
		public string Url { get; set; }
	}
}
