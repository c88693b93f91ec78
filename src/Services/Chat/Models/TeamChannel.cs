namespace LanvaNix.Services.Chat
{
	public class TeamChannel
	{
		public string Color { get; set; }

		public string Id { get; set; }
		public string Name { get; set; }
		public string ProgramPrimaryText { get; set; }
		public string ImageUrl { get; set; }
	}
}
