using LanvaNix.Services.Models;

namespace LanvaNix.Services.Model
{
	public class TriggerRosterPersona
	{
		public RosterPersona Persona { get; set; }
	}
}
