namespace LanvaNix.Services.Model
{
	public class UpdateProfileImageRequest
	{
		public ProfileImageRequest ProfileImageRequest { get; set; }
	}
}
