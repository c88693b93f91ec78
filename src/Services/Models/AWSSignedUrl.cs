namespace LanvaNix.Services.Models
{
	public class AWSSignedUrl
	{
		public string SignedUrl { get; set; }
	}
}
