using System.Collections.Generic;

namespace LanvaNix.Services.Chat
{
	public class ChatMessage
	{
		public List<ChatAttachment> Attachments { get; set; }
		public string Content { get; set; }
		public string MessageId { get; set; }
		public DateTime Timestamp { get; set; }
		public string SenderId { get; set; }
		public List<Reaction> Reactions { get; set; }
		public string ChannelId { get; set; }
		public List<ChatUser> HiddenForUsers { get; set; }
	}
}
