/*
 * A team mail message: read state, folder, send time, sender name and persona ids, mode,
 * recipients by name, subject and body. UpdateTeamMessage changes only Read and MailFolderName.
 */
using System.Collections.Generic;
namespace LanvaNix.Services.Models
{
	public class TeamMessage
	{
		public int Id { get; set; }
		public bool Read { get; set; }
		public string MailFolderName { get; set; }
		public DateTime? SentOn { get; set; }
		public string OriginatorName { get; set; }
		public string FromUser { get; set; }
		public string Mode { get; set; }
		public List<MessageRecipient> Recipients { get; set; }
		public string Subject { get; set; }
		public string Body { get; set; }
		public List<int> FromPersonaIds { get; set; }
	}

	public class MessageRecipient
	{
		public string Name { get; set; }
	}
}
