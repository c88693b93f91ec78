// Stands in for Akavache's object extension methods (GetObject, InsertObject with or without expiry, GetOrFetchObject,
// InvalidateObject, InvalidateAllObjects): objects are kept as System.Text.Json bytes in an IBlobCache, each with its type.
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text.Json;

namespace Akavache
{
	public static class JsonSerializationMixin
	{
		public static IObservable<Unit> InsertObject<T>(this IBlobCache blobCache, string key, T value, DateTimeOffset? absoluteExpiration = null)
		{
			// The cast makes InsertObject, and InvalidateAllObjects below, throw
			// InvalidCastException for any cache but this stub's own, whereas Akavache's versions
			// take any IBlobCache.
			return ((InMemoryBlobCache)blobCache).Insert(key, JsonSerializer.SerializeToUtf8Bytes(value), absoluteExpiration, typeof(T));
		}

		public static IObservable<T> GetObject<T>(this IBlobCache blobCache, string key)
		{
			return blobCache.Get(key).Select(data => JsonSerializer.Deserialize<T>(data));
		}

		public static IObservable<T> GetOrFetchObject<T>(this IBlobCache blobCache, string key, Func<Task<T>> fetchFunc, DateTimeOffset? absoluteExpiration = null)
		{
			return GetOrFetchAsync(blobCache, key, fetchFunc, absoluteExpiration).ToObservable();
		}

		public static IObservable<Unit> InvalidateObject<T>(this IBlobCache blobCache, string key)
		{
			return blobCache.Invalidate(key);
		}

		public static IObservable<Unit> InvalidateAllObjects<T>(this IBlobCache blobCache)
		{
			return ((InMemoryBlobCache)blobCache).InvalidateAll(typeof(T));
		}

		static async Task<T> GetOrFetchAsync<T>(IBlobCache blobCache, string key, Func<Task<T>> fetchFunc, DateTimeOffset? absoluteExpiration)
		{
			try
			{
				return await blobCache.GetObject<T>(key);
			}
			catch (KeyNotFoundException)
			{
				var value = await fetchFunc();
				await blobCache.InsertObject(key, value, absoluteExpiration);
				return value;
			}
		}
	}

	public static class RelativeTimeMixin
	{
		public static IObservable<Unit> InsertObject<T>(this IBlobCache blobCache, string key, T value, TimeSpan expiration)
		{
			return blobCache.InsertObject(key, value, DateTimeOffset.Now + expiration);
		}
	}
}
