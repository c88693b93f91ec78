/*
 * A roster persona's owner details in one object: the owner's name, email, persona id, phone
 * numbers and profile images, with a flag for showing contact information.
 */
using System.Collections.Generic;
using LanvaNix.Services.Model;
using System.Collections.Generic;

namespace LanvaNix.Services.Models
{
	public class RosteringPersona
	{
		public int Id { get; set; }
		public bool ShowContactInformation { get; set; }
		public string OwnerFullName { get; set; }
		public string OwnerPrimaryEmail { get; set; }
		/// <summary>
		/// Linked guardians; those still known only by email sit in PendingGuardians.
		/// </summary>
		public IList<Guardian> Guardians { get; set; }
		public int OwnerPersonaId { get; set; }
		public List<PhoneNumber> OwnerPhoneNumbers { get; set; }
		public List<ProfileImage> OwnerProfileImages { get; set; }
		public List<PendingGuardian> PendingGuardians { get; set; }
	}
}
