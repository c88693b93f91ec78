/*
 * A user preference type that declares no members of its own.
 */
namespace LanvaNix.Services.Models
{
	public class UserPreference
	{

	}
}
