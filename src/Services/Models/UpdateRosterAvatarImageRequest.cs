/*
 * A roster persona request that also carries an avatar image Value.
 */
namespace LanvaNix.Services.Models
{
	public class UpdateRosterAvatarImageRequest : RosteringPersonaRequest
	{
		public string Value { get; set; }
	}
}
