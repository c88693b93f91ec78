// Stands in for Akavache (BlobCache, Registrations, IBlobCache, ISecureBlobCache): caches that keep byte values by key in memory,
// each with an optional expiry; a missing or expired key fails the returned observable with KeyNotFoundException.
// Every call does its work at once and returns an observable of the outcome.
using System.Reactive;
using System.Reactive.Linq;

namespace Akavache
{
	public interface IBlobCache : IDisposable
	{
		IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null);

		IObservable<byte[]> Get(string key);

		IObservable<Unit> Invalidate(string key);
	}

	public interface ISecureBlobCache : IBlobCache
	{
	}

	public static class Registrations
	{
		public static void Start(string applicationName)
		{
			BlobCache.ApplicationName = applicationName;
		}
	}

	public static class BlobCache
	{
		static readonly Lazy<IBlobCache> localMachine = new(() => new InMemoryBlobCache());
		/// <summary>
		/// Secure is a second plain in-memory store, separate from LocalMachine and unencrypted,
		/// unlike Akavache's Secure cache, which encrypts what it keeps.
		/// </summary>
		static readonly Lazy<ISecureBlobCache> secure = new(() => new InMemoryBlobCache());

		public static string ApplicationName { get; set; }

		public static IBlobCache LocalMachine => localMachine.Value;

		public static ISecureBlobCache Secure => secure.Value;
	}

	sealed class InMemoryBlobCache : ISecureBlobCache
	{
		readonly Dictionary<string, (byte[] Data, DateTimeOffset? Expiry, Type Type)> entries = new();

		public IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null)
		{
			return Insert(key, data, absoluteExpiration, null);
		}

		internal IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration, Type type)
		{
			ArgumentNullException.ThrowIfNull(key);
			lock (entries)
			{
				entries[key] = (data, absoluteExpiration, type);
			}
			return Observable.Return(Unit.Default);
		}

		public IObservable<byte[]> Get(string key)
		{
			ArgumentNullException.ThrowIfNull(key);
			lock (entries)
			{
				if (entries.TryGetValue(key, out var entry))
				{
					if (entry.Expiry is null || entry.Expiry > DateTimeOffset.Now)
					{
						return Observable.Return(entry.Data);
					}
					entries.Remove(key);
				}
			}
			return Observable.Throw<byte[]>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."));
		}

		public IObservable<Unit> Invalidate(string key)
		{
			lock (entries)
			{
				entries.Remove(key);
			}
			return Observable.Return(Unit.Default);
		}

		internal IObservable<Unit> InvalidateAll(Type type)
		{
			lock (entries)
			{
				foreach (var key in entries.Where(entry => entry.Value.Type == type).Select(entry => entry.Key).ToList())
				{
					entries.Remove(key);
				}
			}
			return Observable.Return(Unit.Default);
		}

		/// <summary>
		/// Does nothing, so a disposed cache still keeps and serves its entries, whereas Akavache's
		/// caches stop working once disposed.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
