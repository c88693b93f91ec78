using System.Collections.Generic;
namespace LanvaNix.Services.Models
{
	public class TeamGalleryVideo
	{
		public string Description { get; set; }
		public string SelfLocation { get; set; }
		public int VideoGalleryId { get; set; }
		public int Id { get; set; }
		public List<string> Links { get; set; }
		public string UserName { get; set; }
	}
}
