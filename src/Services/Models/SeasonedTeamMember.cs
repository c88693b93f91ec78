/*
 * A team member in a season, by persona id and names.
 */
namespace LanvaNix.Services.Models
{
	public class SeasonedTeamMember
	{
		public string FirstName { get; set; }
		public string Name { get; set; }
		public int PersonaId { get; set; }
		public string UserInit { get; set; }
	}
}
