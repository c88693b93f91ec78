using System.Collections.Generic;
using System.Text.Json.Serialization;
using LanvaNix.Services.Chat.Converters;
using LanvaNix.Services.Firebase;
namespace LanvaNix.Services.Chat
{
	[JsonConverter(typeof(FirebaseChatMessageConverter))]
	public class FirebaseChatMessage
	{
		[DataSnapshotID]
		public string Id { get; set; }
		public string Text { get; set; }
		public DateTime Timestamp { get; set; }
		public string UserId { get; set; }
		[JsonPropertyName("contentType"), JsonConverter(typeof(JsonStringEnumConverter))]
		public ContentType ContentType { get; set; }
		public Dictionary<string, bool> Reactions { get; set; }
		public Dictionary<string, bool> Hide { get; set; }
	}
}
