/*
 * One player's stat values by key, as decimals; StatModuleId is read through StringOrIntConverter.
 * TeamStats holds lists of these.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using LanvaNix.Library.JsonConverters;
namespace LanvaNix.Services.Models
{
	public class Stat
	{
		[JsonConverter(typeof(StringOrIntConverter))]
		public string StatModuleId { get; set; }
		public string PlayerId { get; set; }
		public Dictionary<string, decimal> Values { get; set; }
	}
}
