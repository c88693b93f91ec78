namespace LanvaNix.Services.Model
{
	public class FavoriteTeamRequest
	{
		public string OriginatorId { get; set; }
		public string OriginatorSystem { get; set; }
		public string OriginatorType { get; set; }
	}
}
