/*
 * A sport, identified by its key, with its name.
 */
namespace LanvaNix.Services.Models
{
	public class SESport
	{
		public string SportKey { get; set; }
		public string Name { get; set; }
	}
}
