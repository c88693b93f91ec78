using LanvaNix.ExtensionMethods;
using LanvaNix.Features;

namespace LanvaNix.Services.Models
{
	public class GameDetails
	{
		public Team Team1 { get; set; }
		public Team Team2 { get; set; }
		// The status as the views read it, joined to the code that the backend sends and scoring writes (Status).
		public EventGameStatus GameStatus
		{
			get => Status == null ? default : Enum.GetValues<EventGameStatus>().FirstOrDefault(s => s.EventGameStatusCode() == Status, EventGameStatus.Unknown);
			set => Status = value.EventGameStatusCode();
		}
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
