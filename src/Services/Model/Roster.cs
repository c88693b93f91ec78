using System.Collections.Generic;
using LanvaNix.Services.Models;
namespace LanvaNix.Services.Model
{
	public class Roster
	{
		public string Id { get; set; }
		public List<RosterPersona> RosterPersonas { get; set; }
	}
}
