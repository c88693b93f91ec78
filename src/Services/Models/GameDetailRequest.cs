namespace LanvaNix.Services.Models
{
	public class GameDetailRequest
	{
		public TeamScoreRequest Team1 { get; set; }
		public TeamScoreRequest Team2 { get; set; }
		public string Status { get; set; }
	}
}
