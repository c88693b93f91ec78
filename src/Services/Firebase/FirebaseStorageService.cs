/*
 * Uploads images to Firebase Storage, each as a full copy plus a thumbnail, and deletes stored
 * images. Every storage request gets its auth token from the current Firebase user, through a
 * factory that the constructor installs. An upload first copies the caller's stream into memory
 * and builds the thumbnail, then uploads both files at once. It returns their two download URLs
 * only if both are well-formed absolute URLs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Firebase.Storage;
using SkiaSharp;
using LanvaNix._Common.Utils;
using LanvaNix.ExtensionMethods;

namespace LanvaNix.Services.Firebase
{
	public record UploadedImageResult(string ImageUrl, string ThumbnailUrl);

	public class FirebaseStorageService : IFirebaseStorageService
	{
		/// <summary>
		/// Static, so token lookups are serialized across every instance of the service and not
		/// just within one.
		/// </summary>
		static readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);
		protected readonly string firebaseStorageUrl;
		protected readonly FirebaseStorage firebaseStorage;
		protected readonly IFirebaseAuth firebaseAuth;

		public FirebaseStorageService(IFirebaseAuth firebaseAuth)
		{
			this.firebaseAuth = firebaseAuth ?? throw new ArgumentNullException(nameof(firebaseAuth));
			// The factory runs for each storage request, so the token is read fresh rather than
			// fixed when the service is built.
			var storageOptions = new FirebaseStorageOptions
			{
				AuthTokenAsyncFactory = () => GetFirebaseUserAccessTokenAsync()
			};
			firebaseStorageUrl = "YOUR_STORAGE_BUCKET";
			firebaseStorage = new FirebaseStorage(firebaseStorageUrl, storageOptions);
		}
		public virtual async Task<UploadedImageResult> UploadImageAsync(Stream stream, string path, string attachmentName, string fileExtension)
		{
			if (stream is null)
			{
				throw new ArgumentNullException(nameof(stream));
			}

			if (string.IsNullOrWhiteSpace(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			if (string.IsNullOrWhiteSpace(attachmentName))
			{
				throw new ArgumentNullException(nameof(attachmentName));
			}

			if (string.IsNullOrWhiteSpace(fileExtension))
			{
				throw new ArgumentNullException(nameof(fileExtension));
			}

			// Both the copy and the thumbnail read from the caller's stream, so it is rewound
			// before each read.
			stream.Position = 0;
			await using var originalStream = new MemoryStream();
			await stream.CopyToAsync(originalStream);

			// Names use the lower-cased Jpeg format name: an attachment "photo" becomes
			// "photo.jpeg" and "thumb_photo.jpeg".
			fileExtension = SKEncodedImageFormat.Jpeg.ToString().ToLower();

			var thumbnailFileName = $"thumb_{attachmentName}.{fileExtension}";
			var fileName = $"{attachmentName}.{fileExtension}";

			stream.Position = 0;
			using var thumbnail = ImageCompressor.ResizeImage(stream, 450, 50);

			originalStream.Position = 0L;
			// The uploads read from the current position, so both streams must be rewound after
			// being written.
			thumbnail.Position = 0L;

			// Upload both the original and thumbnail images simultaneously
			var tasks = new[]
			{
				UploadAndFetchUrl(path, fileName, originalStream),
				UploadAndFetchUrl(path, thumbnailFileName, thumbnail)
			};
			// WhenAll keeps the order of the tasks, so urls[0] is the original and urls[1] is the
			// thumbnail.
			var urls = await Task.WhenAll(tasks);
			// A null or relative URL from either upload fails the whole call, and neither URL is
			// returned.
			if (urls is not { Length: 2 } || urls.Any(url => url is null || !Uri.IsWellFormedUriString(url, UriKind.Absolute)))
			{
				throw new Exception("We encountered an issue while processing the image. Please try again.");
			}
			stream.Dispose();
			originalStream.Dispose();
			thumbnail.Dispose();

			return new UploadedImageResult(urls[0], urls[1]);
		}

		/// <summary>
		/// Stores the stream at path/fileName and returns the download URL that PutAsync gives
		/// back.
		/// </summary>
		async Task<string> UploadAndFetchUrl(string path, string fileName, Stream fileStream)
		{
			// Upload the file to Firebase Storage
			var downloadUrl = await firebaseStorage.Child(path).Child(fileName).PutAsync(fileStream);

			// Return the download URL
			return downloadUrl;
		}

		/// <summary>
		/// Failures are reported as non-fatal and not rethrown, so callers cannot tell whether the
		/// delete succeeded.
		/// </summary>
		public virtual async Task DeleteImageAsync(string path)
		{
			// Delete the image from Firebase Storage
			try
			{
				await firebaseStorage.Child(path).DeleteAsync();
			}
			catch (Exception ex)
			{
				ex?.ReportNonFatalException();
			}
		}

		/// <summary>
		/// Runs inside the semaphore and always releases it. It throws when there is no current
		/// user or the user has no IdToken, which makes the storage request that needed the token
		/// fail.
		/// </summary>
		protected virtual async Task<string> GetFirebaseUserAccessTokenAsync()
		{
			await semaphoreSlim.WaitAsync();
			try
			{
				// Attempt to get the current cached user.
				var user = await firebaseAuth.GetCurrentUserAsync();

				// If no cached user or token exists, fail.
				if (user?.IdToken is not string accessToken)
				{
					throw new Exception("Firebase user not authenticated");
				}

				return accessToken;
			}
			finally
			{
				semaphoreSlim.Release();
			}
		}
	}
}
