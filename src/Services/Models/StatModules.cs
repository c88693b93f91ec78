/*
 * A stat module with its id read through StringOrIntConverter, its short name, and the StatType
 * entries it defines, each a key with its name and abbreviation.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using LanvaNix.Library.JsonConverters;
namespace LanvaNix.Services.Models
{
	public class StatModules
	{

		[JsonConverter(typeof(StringOrIntConverter))]
		public string Id { get; set; }
		public string ShortName { get; set; }
		public List<StatType> StatTypes { get; set; }
	}

	public class StatType
	{
		public string Key { get; set; }
		public string Name { get; set; }
		public string Abbrev { get; set; }
	}
}
