using System.Collections.Generic;
namespace LanvaNix.Services.Models
{
	public class GameRequest
	{
		public bool WithNotification { get; set; }
		public bool TbdTime { get; set; }
		public DateTime StartDateTime { get; set; }
		public DateTime EndDateTime { get; set; }
		public string LocalTimezone { get; set; }
		public DateTime InitialStartDateTime { get; set; }
		public string Type { get; set; }
		public string LocationAddress { get; set; }
		public string LocationName { get; set; }
		public string VenueId { get; set; }
		public string Status { get; set; }
		public string LocationDescription { get; set; }
		public string SubvenueId { get; set; }
		public List<Principal> Principals { get; set; }
		public GameDetailRequest GameDetails { get; set; }
	}
}
