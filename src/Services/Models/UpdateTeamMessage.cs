/*
 * Changes one message's read state and mail folder.
 */
namespace LanvaNix.Services.Models
{
	public class UpdateTeamMessage
	{
		public bool Read { get; set; }
		public string MailFolderName { get; set; }
	}
}
