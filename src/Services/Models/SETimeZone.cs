/*
 * A time zone entry; TimeZoneViewItem shows its DisplayName in the time zone list.
 */
namespace LanvaNix.Services.Models
{
	public class SETimeZone
	{
		public string DisplayName { get; set; }
		public string Identifier { get; set; }
		public string Name { get; set; }
		public string CountryCode { get; set; }
		public string Offset { get; set; }
	}
}
