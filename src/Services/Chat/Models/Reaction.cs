namespace LanvaNix.Services.Chat
{
	public class Reaction
	{
		public string UserId { get; set; }
		public Emoji Emoji { get; set; }
		public DateTime Timestamp { get; set; }
		public string MessageId { get; set; }
	}
}
