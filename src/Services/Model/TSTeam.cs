using LanvaNix.Services.Models;
namespace LanvaNix.Services.Model
{
	public class TSTeam
	{
		public bool IsAdmin { get; set; }
		public string Id { get; set; }
		public string PrimaryColor { get; set; }
		public List<TriggerRosterPersona> TriggerRosterPersonas { get; set; }
		public string Name { get; set; }
		public string ProgramPrimaryText { get; set; }
		public string ProgramSecondaryText { get; set; }
		public string OriginatorId { get; set; }
		public string OriginatorSystem { get; set; }
		public string OriginatorType { get; set; }
		public List<string> UserTeamRoles { get; set; }
		public OrgDetails OrgDetails { get; set; }
		public Logo Logo { get; set; }
		public List<Roster> Rosters { get; set; }
		public List<ExtendedAttribute> ExtendedAttributes { get; set; }
		public string Sport { get; set; }
		public string DisplayStatus { get; set; }
	}
}
