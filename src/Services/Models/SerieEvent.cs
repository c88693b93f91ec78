/*
 * A recurring event series as read: frequency, interval, month day and weekday, its owner
 * Principal, and nullable end time, creation time and organization id.
 */
namespace LanvaNix.Services.Models
{
	public class SerieEvent
	{
		public string Frequency { get; set; }
		public int Interval { get; set; }
		public int MonthDay { get; set; }
		public string Id { get; set; }
		public Principal Principals { get; set; }
		public DateTime? EndDateTime { get; set; }
		public Day Day { get; set; }
		public DateTime? CreatedAt { get; set; }
		public int? OrgId { get; set; }
	}
}
