using System.Collections.Generic;

namespace LanvaNix.Services.Models
{
	public class Event
	{
		public bool TbdTime { get; set; }
		public bool? AllDayEvent { get; set; }
		public EventStatus EventStatus { get; set; }
		public DateTime? StartDateTime { get; set; }
		public DateTime? EndDateTime { get; set; }
		public string LocalTimezone { get; set; }
		public List<EventAttendee> EventAttendees { get; set; }
		public string EventType { get; set; }
		public string Title { get; set; }
		public List<Principal> Principals { get; set; }
		public GameDetails GameDetails { get; set; }
		public string Status { get; set; }
		public string VenueId { get; set; }
		public string LocationDescription { get; set; }
		public string LocationName { get; set; }
		public bool IsAffiliated { get; set; }
		public string Id { get; set; }
		public string LocationAddress { get; set; }
		public ScheduledBy ScheduledBy { get; set; }
		public string EventSeriesId { get; set; }
		public string Description { get; set; }
		public int? OrgId { get; set; }
	}
}
