/*
 * Answer to a roster invite reminder, naming one email address.
 */
namespace LanvaNix.Services.Models
{
	public class RosterInviteRemindResponse
	{
		public string EmailAddress { get; set; }
	}
}
