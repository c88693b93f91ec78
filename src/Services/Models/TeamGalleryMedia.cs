/*
 * Shared base of gallery photos and videos, holding their CreatedAt time.
 */
namespace LanvaNix.Services.Models
{
	public class TeamGalleryMedia
	{
		public DateTime CreatedAt { get; set; }
	}
}
