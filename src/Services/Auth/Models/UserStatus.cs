/*
 * The account status of an email: whether it is primary, its masked form, and whether it is
 * validated.
 */
namespace LanvaNix.Services.Auth.Models
{
	public class UserStatus
	{
		public bool EmailIsPrimary { get; set; }
		public string MaskedPrimaryEmail { get; set; }
		public bool EmailIsValidated { get; set; }
	}
}
