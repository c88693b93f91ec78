/*
 * One team instance's standings: container name and values by key.
 */
using System.Collections.Generic;
namespace LanvaNix.Services.Models
{
	public class Standings
	{
		public string TeamInstanceName { get; set; }
		public string ContainerName { get; set; }
		public Dictionary<string, object> Data { get; set; }
	}
}
