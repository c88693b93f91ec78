namespace LanvaNix.Services.Models
{
	public class AssetsPresignRequest
	{
		public string FileName { get; set; }
	}
}
