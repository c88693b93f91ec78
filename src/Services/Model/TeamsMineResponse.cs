using System.Collections.Generic;

namespace LanvaNix.Services.Model
{
	public class TeamsMineResponse
	{
		public IList<TSTeam> Result { get; set; }
	}
}
