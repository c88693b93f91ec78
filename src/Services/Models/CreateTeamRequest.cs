using System.Collections.Generic;

namespace LanvaNix.Services.Models
{
	public class CreateTeamRequest
	{
		public List<ExtendedAttribute> ExtendedAttributes { get; set; }
		public string Name { get; set; }
		public string Sport { get; set; }
		public string PrimaryColor { get; set; }
		public bool AddFavorites { get; set; }
		public string Status { get; set; }
	}
}
