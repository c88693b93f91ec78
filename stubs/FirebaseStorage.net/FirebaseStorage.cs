// Stands in for FirebaseStorage.net (namespace Firebase.Storage: FirebaseStorage, FirebaseStorageOptions, FirebaseStorageReference):
// a bucket kept in the file store of the backend stand-in ($LANVANIX_SERVER/files/firebase-storage/<bucket>/...). PutAsync
// asks for the user's token as the real client does, stores the stream under the child path and returns the http download
// URL that reads it back; DeleteAsync removes the object (an error when there is none).
namespace Firebase.Storage
{
	public class FirebaseStorageOptions
	{
		public Func<Task<string>> AuthTokenAsyncFactory { get; set; }
	}

	public class FirebaseStorage
	{
		public FirebaseStorage(string storageBucket, FirebaseStorageOptions options = null)
		{
			StorageBucket = storageBucket ?? throw new ArgumentNullException(nameof(storageBucket));
			Options = options ?? new FirebaseStorageOptions();
		}

		internal string StorageBucket { get; }

		internal FirebaseStorageOptions Options { get; }

		internal static readonly HttpClient Http = new();

		public FirebaseStorageReference Child(string childRoot) => new FirebaseStorageReference(this, childRoot);
	}

	public class FirebaseStorageReference
	{
		readonly FirebaseStorage storage;
		readonly List<string> children = new();

		internal FirebaseStorageReference(FirebaseStorage storage, string childRoot)
		{
			this.storage = storage;
			Child(childRoot);
		}

		public FirebaseStorageReference Child(string name)
		{
			children.AddRange(name.Split('/', StringSplitOptions.RemoveEmptyEntries));
			return this;
		}

		public async Task<string> PutAsync(Stream stream, CancellationToken cancellationToken = default)
		{
			await AuthorizeAsync();
			(await FirebaseStorage.Http.PutAsync(Url, new StreamContent(stream), cancellationToken)).EnsureSuccessStatusCode();
			return Url;
		}

		public async Task DeleteAsync()
		{
			await AuthorizeAsync();
			(await FirebaseStorage.Http.DeleteAsync(Url)).EnsureSuccessStatusCode();
		}

		string Url => $"{Environment.GetEnvironmentVariable("LANVANIX_SERVER")?.TrimEnd('/')}/files/firebase-storage/{storage.StorageBucket}/"
			+ string.Join('/', children.Select(Uri.EscapeDataString));

		async Task AuthorizeAsync()
		{
			if (storage.Options.AuthTokenAsyncFactory is not null)
			{
				await storage.Options.AuthTokenAsyncFactory();
			}
		}
	}
}
