namespace LanvaNix.Services.Chat
{
	public class FirebasePhotoMessage
	{
		public string ContentUrl { get; set; }
		public string ThumbnailUrl { get; set; }
	}
}
