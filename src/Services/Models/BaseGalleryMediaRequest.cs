namespace LanvaNix.Services.Models
{
	public class BaseGalleryMediaRequest
	{

	}
}
