namespace LanvaNix.Services.Chat
{
	public class ChatUser
	{
		public string Id { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string ImageUrl { get; set; }
		public DateTime? LastSignInTimestamp { get; set; }
	}
}
