namespace LanvaNix.Services.Models
{
	public class UpdateRosterAvatarImageRequest
	{
		public string Value { get; set; }
	}
}
