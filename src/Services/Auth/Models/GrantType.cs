/*
 * Maps OAuth grant kinds to the wire strings password and refresh_token through EnumMember values.
 */
using System.Runtime.Serialization;

namespace LanvaNix.Services.Auth.Models
{
	public enum GrantType
	{
		[EnumMember(Value = "password")]
		Password = 0,
		[EnumMember(Value = "refresh_token")]
		RefreshToken = 1,
	}
}
