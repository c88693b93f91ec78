/*
 * A phone number entry of RosteringPersona.OwnerPhoneNumbers, with its Destroy value.
 */
namespace LanvaNix.Services.Models
{
	public class PhoneNumber
	{
		public string Number { get; set; }
		public int Destroy { get; set; }
	}
}
