using LanvaNix.Features;

namespace LanvaNix.Services.Models
{
	public class GameDetails
	{
		public GameTeam Team1 { get; set; }
		public GameTeam Team2 { get; set; }
		public EventGameStatus GameStatus { get; set; }
	}

	public class GameTeam
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string PrimaryColor { get; set; }
		public bool IsHomeTeam { get; set; }
		public int? Score { get; set; }
	}
}
