/*
 * Builds navigation parameters holding the event under the "Event" key, or null when no event is
 * given.
 */
using System.Collections.Generic;
using LanvaNix.Services.Models;

namespace LanvaNix.Features
{
	
	public static class EventDetailsQueryProperty
	{
		public static Dictionary<string, object>? Create(Event? @event)
		{
			if(@event != null)
			{
                return new Dictionary<string, object>
				{
					{ "Event", @event }
				};
			}

			return null;
		}
	}
}
