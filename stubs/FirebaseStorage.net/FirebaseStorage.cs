// Stands in for FirebaseStorage.net (namespace Firebase.Storage: FirebaseStorage, FirebaseStorageOptions, FirebaseStorageReference):
// a bucket kept as a folder under the temp directory. PutAsync asks for the user's token as the real client does, stores the
// stream under the child path and returns a file:// download URL that reads it back; DeleteAsync removes the file.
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

		internal string Folder => Path.Combine(Path.GetTempPath(), "FirebaseStorage", StorageBucket);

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
			var file = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			await using (var target = File.Create(file))
			{
				await stream.CopyToAsync(target, cancellationToken);
			}
			return new Uri(file).AbsoluteUri;
		}

		public async Task DeleteAsync()
		{
			await AuthorizeAsync();
			var file = FilePath;
			if (!File.Exists(file))
			{
				throw new FileNotFoundException($"No object at '{string.Join('/', children)}'.", file);
			}
			File.Delete(file);
		}

		string FilePath => Path.Combine(new[] { storage.Folder }.Concat(children).ToArray());

		async Task AuthorizeAsync()
		{
			if (storage.Options.AuthTokenAsyncFactory is not null)
			{
				await storage.Options.AuthTokenAsyncFactory();
			}
		}
	}
}
