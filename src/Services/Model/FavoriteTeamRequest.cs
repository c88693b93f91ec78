namespace LanvaNix.Services.Model
{
	public class FavoriteTeamRequest
	{
		public string OriginatorId { get; set; }
	}
}
