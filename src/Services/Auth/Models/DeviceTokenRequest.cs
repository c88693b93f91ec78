/*
 * A device-token request body that has no fields of its own.
 */
namespace LanvaNix.Services.Auth.Models
{
	public class DeviceTokenRequest
	{

	}
}
