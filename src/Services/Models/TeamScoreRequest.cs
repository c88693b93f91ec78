/*
 * One team's score in a game request; IsHomeTeam may be left unset.
 */
namespace LanvaNix.Services.Models
{
	public class TeamScoreRequest
	{
		public string Id { get; set; }
		public bool? IsHomeTeam { get; set; }
		public int Score { get; set; }
	}
}
