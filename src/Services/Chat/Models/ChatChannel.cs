using System.Collections.Generic;

namespace LanvaNix.Services.Chat
{
	public class ChatChannel
	{
		public string ChannelId { get; set; }
		public DateTime LastMessageTimestamp { get; set; }
		public string Title { get; set; }
		public int UnreadMessageCount { get; set; }
		public string Description { get; set; }
		public string ImageUrl { get; set; }
		public Color Color { get; set; }
		public Dictionary<string, ChatUser> Users { get; set; }
		public bool IsMuted { get; set; }
	}
}
