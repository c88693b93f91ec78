/*
 * Wraps a GameDetailRequest as the body for scoring a game.
 */
namespace LanvaNix.Services.Models
{
	public class ScoreGameRequest
	{
		public GameDetailRequest GameDetail { get; set; }
	}
}
