/*
 * A user preference request type that declares no members of its own.
 */
namespace LanvaNix.Services.Models
{
	public class UserPreferenceRequest
	{

	}
}
