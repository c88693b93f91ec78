namespace LanvaNix.Services.Models
{
	public class TeamNewsArticle
	{
		public string UrlString { get; set; }
	}
}
