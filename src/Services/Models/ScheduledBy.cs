/*
 * The scheduling organization's name and logo URL.
 */
namespace LanvaNix.Services.Models
{
	public class ScheduledBy
	{
		public string OrgName { get; set; }
		public string OrgLogoUrl { get; set; }
	}
}
