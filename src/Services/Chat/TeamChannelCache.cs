/*
 * The chat channels of the signed-in user's teams, by channel id (a team's channel id is its team id).
 */
using System;
using System.Collections.Generic;

namespace LanvaNix.Services.Chat
{
	public class TeamChannelCache : Dictionary<string, TeamChannel>
	{
		public TeamChannelCache()
			: base(StringComparer.OrdinalIgnoreCase)
		{
		}
	}
}
