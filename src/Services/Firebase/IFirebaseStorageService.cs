/*
 * Uploads an image stream to a storage path and deletes stored images by path.
 */
using System.IO;
using System.Threading.Tasks;

namespace LanvaNix.Services.Firebase
{
	public interface IFirebaseStorageService
	{
		Task<UploadedImageResult> UploadImageAsync(Stream stream, string path, string attachmentName, string fileExtension);

		Task DeleteImageAsync(string path);
	}
}
