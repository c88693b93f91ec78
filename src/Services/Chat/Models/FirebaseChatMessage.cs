using System.Collections.Generic;
using LanvaNix.Services.Firebase;
namespace LanvaNix.Services.Chat
{
	public class FirebaseChatMessage
	{
		[DataSnapshotID]
		public string Id { get; set; }
		public string Text { get; set; }
		public DateTime Timestamp { get; set; }
		public string UserId { get; set; }
		public ContentType ContentType { get; set; }
		public Dictionary<string, bool> Reactions { get; set; }
		public Dictionary<string, bool> Hide { get; set; }
	}
}
