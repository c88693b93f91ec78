namespace LanvaNix.Services.Models
{
	public class Result
	{

	}
}
