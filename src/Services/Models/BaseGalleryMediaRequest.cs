namespace LanvaNix.Services.Models
{
	// Refit sends a body as its declared type: these let the photo or video request's own members travel.
	[System.Text.Json.Serialization.JsonDerivedType(typeof(GalleryPhotoMediaRequest))]
	[System.Text.Json.Serialization.JsonDerivedType(typeof(GalleryVideoMediaRequest))]
	public class BaseGalleryMediaRequest
	{

	}
}
