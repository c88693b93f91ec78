namespace LanvaNix.Services.Models
{
	public class Message
	{
		public string Mode { get; set; }
		public string Subject { get; set; }
		public string Body { get; set; }
	}
}
