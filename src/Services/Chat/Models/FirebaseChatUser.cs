namespace LanvaNix.Services.Chat
{
	public class FirebaseChatUser
	{
		public string Id { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string ProfileThumbnailUrl { get; set; }
		public DateTime? LastSignInTimestamp { get; set; }
	}
}
