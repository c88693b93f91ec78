/*
 * A team news item: title, sanitized content, link, optional date, author and thumbnails.
 */
namespace LanvaNix.Services.Models
{
	public class TeamNewsArticle
	{
		public string Title { get; set; }
		public string SanitizedContent { get; set; }
		public string UrlString { get; set; }
		public DateTime? NewsDate { get; set; }
		public string Author { get; set; }
		public ImageUrls Thumbnails { get; set; }
	}
}
