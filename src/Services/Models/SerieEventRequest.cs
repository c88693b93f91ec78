/*
 * Body for a recurring event: every SingleEventRequest field plus RecurInfo, series id,
 * organization and owner Principal.
 */
namespace LanvaNix.Services.Models
{
	public class SerieEventRequest : SingleEventRequest
	{
		public RecurInfo RecurInfo { get; set; }
		public DateTime? CreatedAt { get; set; }
		public DateTime UpdatedAt { get; set; }
		public string EventSeriesId { get; set; }
		public int OrgId { get; set; }
		public Principal Principals { get; set; }
	}
}
