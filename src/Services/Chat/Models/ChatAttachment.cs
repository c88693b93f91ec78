namespace LanvaNix.Services.Chat
{
	public class ChatAttachment
	{
		public string FileUrl { get; set; }
		public string ThumbnailUrl { get; set; }
		public AttachmentType FileType { get; set; }
		public Stream Stream { get; set; }
		public string FileExtension { get; set; }
		public string PreviewImage { get; set; }
		public DateTime Timestamp { get; set; }
	}
}
