namespace LanvaNix.Features
{
	public class Frequency
	{
		public enum Repeats
		{
			Never,
			Daily,
			Weekly,
			Every2Weeks,
			Monthly
		}

		public enum Monthly
		{
			MonthDay,
			WeekDay
		}

		public Repeats Repeat { get; set; }
		public DateTime End { get; set; }
		public bool[] WeekDays { get; set; }
		public Monthly MonthlyValue { get; set; }
	}
}
