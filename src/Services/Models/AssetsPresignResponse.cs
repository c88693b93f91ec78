namespace LanvaNix.Services.Models
{
	public class AssetsPresignResponse
	{
		public string SignedUrl { get; set; }
		public string Key { get; set; }
	}
}
