/*
 * Scheduling event states; with no explicit values, Scheduled (0) is the default.
 */
namespace LanvaNix.Services.Models
{
	public enum EventStatus
	{
		Scheduled,
		Postponed,
		Cancelled,
		Draft,
		Uknown
	}
}
