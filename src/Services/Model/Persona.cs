using LanvaNix.Services.Auth.Models;
using System.Collections.Generic;

using LanvaNix.Services.Models;

namespace LanvaNix.Services.Model
{
	public class Persona
	{
		public string Type { get; set; }

		public string FirstName { get; set; }
		public string FirstLastName { get; set; }
		public string LastName { get; set; }
		public string MiddleName { get; set; }
		public List<EmailAddress> EmailAddresses { get; set; }
		public int Id { get; set; }
		public List<PersonaListener> PersonaListeners { get; set; }
		public List<PhoneNumber> PhoneNumbers { get; set; }
		public string Gender { get; set; }
		public ProfileImageRequest ProfileImageRequest { get; set; }
		public string DateOfBirth { get; set; }
		public List<ProfileImage> ProfileImages { get; set; }
		public OAuthUser User { get; set; }
	}
}
