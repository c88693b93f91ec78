namespace LanvaNix.Services.Models
{
	public class TeamNewsArticle
	{
		public string UrlString { get; set; }
		public DateTime? NewsDate { get; set; }
		public string Author { get; set; }
		public ImageUrls Thumbnails { get; set; }
	}
}
