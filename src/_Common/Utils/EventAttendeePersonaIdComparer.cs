/*
 * Treats two attendees as equal when their PersonaId values match, and hashes by PersonaId so sets
 * and Distinct keep one entry per persona; two nulls count as equal.
 */
using System.Diagnostics.CodeAnalysis;
using LanvaNix.Services.Models;

namespace LanvaNix._Common.Utils
{
	public class EventAttendeePersonaIdComparer : IEqualityComparer<EventAttendee>
	{
		public bool Equals (EventAttendee x, EventAttendee y)
		{
			if (ReferenceEquals (x, y))
				return true;

			if (x is null || y is null)
				return false;

			return x.PersonaId == y.PersonaId;
		}

		public int GetHashCode ([DisallowNull] EventAttendee obj)
		{
			return obj.PersonaId.GetHashCode ();
		}
	}
}
