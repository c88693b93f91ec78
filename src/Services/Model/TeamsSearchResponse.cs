using System.Collections.Generic;

namespace LanvaNix.Services.Model
{
	public class TeamsSearchResponse
	{
		public IEnumerable<TSTeam> Result { get; set; }
	}
}
