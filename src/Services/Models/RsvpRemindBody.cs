/*
 * Request body for RSVP reminders on one team event, limited to selected responses and a roster
 * role.
 */
using System.Collections.Generic;

namespace LanvaNix.Services.Models
{
	public class RsvpRemindBody
	{
		public string TeamId { get; set; }
		public string EventId { get; set; }
		public List<string> SelectedResponsesToSendRemindersTo { get; set; }
		public string RosterRole { get; set; }
	}
}
