using LanvaNix.Features;

namespace LanvaNix.Services.Models
{
	public class GameDetails
	{
		public Team Team1 { get; set; }
		public Team Team2 { get; set; }
		public EventGameStatus GameStatus { get; set; }
		public string Status { get; set; }
	}

	public class Team
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string PrimaryColor { get; set; }
		public bool IsHomeTeam { get; set; }
		public string Score { get; set; }
	}
}
