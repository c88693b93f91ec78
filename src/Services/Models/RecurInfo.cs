/*
 * Recurrence rule of a SerieEventRequest: frequency, interval, month day, day step and weekday
 * between a start and an end time, with a DurationMin value.
 */
namespace LanvaNix.Services.Models
{
	public class RecurInfo
	{
		public string Frequency { get; set; }
		public int DurationMin { get; set; }
		public DateTime EndDateTime { get; set; }
		public int Interval { get; set; }
		public int MonthDay { get; set; }
		public int DayStep { get; set; }
		public Day Day { get; set; }
		public DateTime StartDateTime { get; set; }
	}
}
