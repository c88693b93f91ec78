using System.Collections.Generic;
using LanvaNix.Services.Firebase;
namespace LanvaNix.Services.Chat
{
	public class FirebaseChatChannel
	{
		public DateTime? LastMessageTimestamp { get; set; }
		[DataSnapshotID]
		public string Id { get; set; }
		public string ChannelName { get; set; }
		public string SeasonName { get; set; }
		public Dictionary<string, FirebaseChatUser> Users { get; set; }
	}
}
