/*
 * Treats events as equal when the first principal of each whose Type is "team", ignoring case, has
 * the same id. The hash uses that same id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LanvaNix.Services.Models;

namespace LanvaNix._Common.Utils
{
	public class EventTeamComparer : IEqualityComparer<Event>
	{
		public bool Equals (Event x, Event y)
		{
			if (ReferenceEquals (x, y))
				return true;

			if (x is null || y is null)
				return false;

			var xTeam = x.Principals?.FirstOrDefault (y => y.Type.Equals ("team", StringComparison.CurrentCultureIgnoreCase));
			var yTeam = y.Principals?.FirstOrDefault (x => x.Type.Equals ("team", StringComparison.CurrentCultureIgnoreCase));

			// An event with no team principal never equals a different event, even one that also
			// lacks a team. All such events still hash to 0.
			if (xTeam is null || yTeam is null)
				return false;

			return xTeam.id.Equals (yTeam.id);
		}

		public int GetHashCode ([DisallowNull] Event obj)
		{
			return obj.Principals?.FirstOrDefault (x => x.Type.Equals ("team", StringComparison.CurrentCultureIgnoreCase))?.id.GetHashCode () ?? 0;
		}
	}
}
