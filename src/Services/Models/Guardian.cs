using System.Collections.Generic;
using LanvaNix.Services.Model;
namespace LanvaNix.Services.Models
{
	public class Guardian
	{
		public string PrimaryEmail { get; set; }
		public bool ShowContactInformation { get; set; }
		public List<PhoneNumber> PhoneNumbers { get; set; }
		public List<ProfileImage> ProfileImages { get; set; }
	}
}
