namespace LanvaNix.Services.Model
{
	public class Sport
	{
		public string Key { get; set; }
		public int Id { get; set; }
	}
}
