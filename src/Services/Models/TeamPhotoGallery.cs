/*
 * A photo gallery with optional CreatedOn and UpdatedOn times.
 */
namespace LanvaNix.Services.Models
{
	public class TeamPhotoGallery : TeamGallery
	{
		public DateTime? CreatedOn { get; set; }
		public DateTime? UpdatedOn { get; set; }
	}
}
