namespace LanvaNix.Services.Chat
{
	public class FirebasePhotoMessage : FirebaseChatMessage
	{
		public FirebasePhotoMessage() => ContentType = ContentType.Photo;

		public string ContentUrl { get; set; }
		public string ThumbnailUrl { get; set; }
		public string PreviewImage { get; set; }
	}
}
