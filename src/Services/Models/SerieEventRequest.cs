namespace LanvaNix.Services.Models
{
	public class SerieEventRequest
	{
		public bool WithNotification { get; set; }
		public string Title { get; set; }
		public bool AllDayEvent { get; set; }
		public bool TbdTime { get; set; }
		public DateTime StartDateTime { get; set; }
		public DateTime EndDateTime { get; set; }
		public string LocalTimezone { get; set; }
		public DateTime InitialStartDateTime { get; set; }
		public string Type { get; set; }
		public string Status { get; set; }
		public string LocationAddress { get; set; }
		public string LocationDescription { get; set; }
		public string Description { get; set; }
		public string LocationName { get; set; }
		public string VenueId { get; set; }
		public string SubvenueId { get; set; }
		public RecurInfo RecurInfo { get; set; }
		public DateTime? CreatedAt { get; set; }
		public DateTime UpdatedAt { get; set; }
		public string EventSeriesId { get; set; }
		public string Id { get; set; }
		public int OrgId { get; set; }
		public Principal Principals { get; set; }
	}
}
