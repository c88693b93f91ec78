namespace LanvaNix.Services.Models
{
	public class ExtendedAttribute
	{
		public string Key { get; set; }
		public string Value { get; set; }
	}
}
