namespace LanvaNix.Services.Chat
{
	public class FirebaseChannelUnread
	{
		public string Id { get; set; }
		public int UnreadCount { get; set; }
		public bool HasUnread { get; set; }
	}
}
