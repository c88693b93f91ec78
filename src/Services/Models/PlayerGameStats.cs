/*
 * One stat module's results for a player; the module id is read through StringOrIntConverter.
 */
using System.Text.Json.Serialization;
using LanvaNix.Library.JsonConverters;
namespace LanvaNix.Services.Models
{
	public class PlayerGameStats
	{
		[JsonConverter(typeof(StringOrIntConverter))]
		public string StatModuleId { get; set; }
		public List<Result> Results { get; set; }
	}
}
