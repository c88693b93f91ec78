using LanvaNix.Services.Models;

namespace LanvaNix.Services.Model
{
	public class OrgDetails
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}

	public class Logo
	{
		public ImageUrls ImageUrls { get; set; }
	}
}
