namespace LanvaNix.Services.Chat
{
	public class FirebaseGifMessage : FirebaseChatMessage
	{
		public FirebaseGifMessage() => ContentType = ContentType.Gif;

		public string ContentUrl { get; set; }
		public string PreviewImage { get; set; }
	}
}
