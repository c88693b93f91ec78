namespace LanvaNix.Services.Chat
{
	public class FirebaseGifMessage
	{
		public string ContentUrl { get; set; }
	}
}
