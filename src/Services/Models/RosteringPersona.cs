using System.Collections.Generic;

namespace LanvaNix.Services.Models
{
	public class RosteringPersona
	{
		public int Id { get; set; }
		public bool ShowContactInformation { get; set; }
		public string OwnerFullName { get; set; }
		public string OwnerPrimaryEmail { get; set; }
		public IList<Guardian> Guardians { get; set; }
	}
}
