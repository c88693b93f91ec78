namespace LanvaNix.Services.Model
{
	public class ProfileImage
	{

	}
}
