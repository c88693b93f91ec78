namespace LanvaNix.Services.Chat
{
	public class FirebaseGifMessage : FirebaseChatMessage
	{
		public string ContentUrl { get; set; }
		public string PreviewImage { get; set; }
	}
}
