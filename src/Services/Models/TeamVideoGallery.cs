/*
 * A video gallery with optional CreatedAt and UpdatedAt times.
 */
namespace LanvaNix.Services.Models
{
	public class TeamVideoGallery : TeamGallery
	{
		public DateTime? CreatedAt { get; set; }
		public DateTime? UpdatedAt { get; set; }
	}
}
