using System.Collections.Generic;
namespace LanvaNix.Services.Chat
{
	public class FirebaseChatChannel
	{
		public DateTime? LastMessageTimestamp { get; set; }
		public string Id { get; set; }
		public string ChannelName { get; set; }
		public string SeasonName { get; set; }
		public Dictionary<string, FirebaseChatUser> Users { get; set; }
	}
}
