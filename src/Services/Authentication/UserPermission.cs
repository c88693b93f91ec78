namespace LanvaNix.Services.Authentication
{
	public class UserPermission
	{

	}
}
