/*
 * Request body that posts a Message to listed recipient ids of one team and season.
 */
using System.Collections.Generic;

namespace LanvaNix.Services.Models
{
	public class PostTeamMessage
	{
		public int SeasonId { get; set; }
		public List<int> Recipients { get; set; }
		public int TeamId { get; set; }
		public Message Message { get; set; }
	}
}
