// Stands in for Firebase.CloudFirestore and its backend: collections of documents kept in memory for the whole process.
// Documents are created with random ids, written whole or merged into (maps merge field by field), read, listed and
// deleted. Fields cross as Foundation types: a document's Data is an NSDictionary of NSString, NSNumber, NSDate,
// NSArray, NSDictionary and NSNull values.
using System.Collections;
using System.Security.Cryptography;
using Foundation;

namespace Firebase.CloudFirestore
{
	public class Firestore : NSObject
	{
		// collection path -> document id -> fields
		internal readonly Dictionary<string, SortedDictionary<string, NSDictionary>> Collections = new(StringComparer.Ordinal);
		internal readonly object Gate = new();

		public static Firestore SharedInstance { get; } = new Firestore();

		public CollectionReference GetCollection(string collectionPath)
		{
			var segments = Split(collectionPath);
			if (segments.Length % 2 == 0)
			{
				throw new ArgumentException($"Invalid collection reference. Collection references must have an odd number of segments, but {collectionPath} has {segments.Length}.");
			}
			return new CollectionReference(this, string.Join("/", segments));
		}

		public DocumentReference GetDocument(string documentPath)
		{
			var segments = Split(documentPath);
			if (segments.Length == 0 || segments.Length % 2 != 0)
			{
				throw new ArgumentException($"Invalid document reference. Document references must have an even number of segments, but {documentPath} has {segments.Length}.");
			}
			return new DocumentReference(new CollectionReference(this, string.Join("/", segments[..^1])), segments[^1]);
		}

		internal static string[] Split(string path) => (path ?? throw new ArgumentNullException(nameof(path))).Split('/', StringSplitOptions.RemoveEmptyEntries);
	}

	public class CollectionReference : NSObject
	{
		const string IdAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

		internal readonly Firestore firestore;

		internal CollectionReference(Firestore firestore, string path)
		{
			this.firestore = firestore;
			Path = path;
		}

		public string Path { get; }

		public string CollectionId => Path.Split('/')[^1];

		public Firestore Firestore => firestore;

		public DocumentReference CreateDocument() => new DocumentReference(this, RandomNumberGenerator.GetString(IdAlphabet, 20));

		public DocumentReference GetDocument(string documentPath)
		{
			var segments = Firestore.Split(documentPath);
			return segments.Length == 1 ? new DocumentReference(this, segments[0]) : firestore.GetDocument(Path + "/" + documentPath);
		}

		public async Task<DocumentReference> AddDocumentAsync(Dictionary<object, object> data)
		{
			var document = CreateDocument();
			await document.SetDataAsync(data);
			return document;
		}

		// The collection's documents in id order.
		public Task<QuerySnapshot> GetDocumentsAsync()
		{
			lock (firestore.Gate)
			{
				var documents = firestore.Collections.TryGetValue(Path, out var collection)
					? collection.Select(d => new DocumentSnapshot(new DocumentReference(this, d.Key), d.Value)).ToArray()
					: Array.Empty<DocumentSnapshot>();
				return Task.FromResult(new QuerySnapshot(documents));
			}
		}
	}

	public class DocumentReference : NSObject
	{
		readonly CollectionReference parent;

		internal DocumentReference(CollectionReference parent, string id)
		{
			this.parent = parent;
			Id = id;
		}

		public string Id { get; }

		public string Path => parent.Path + "/" + Id;

		public CollectionReference Parent => parent;

		public CollectionReference GetCollection(string collectionPath) => parent.firestore.GetCollection(Path + "/" + collectionPath);

		public Task SetDataAsync(Dictionary<object, object> documentData) => SetDataAsync(documentData, false);

		// Without merge the document becomes documentData; with merge its fields are set into the document, maps merging.
		public Task SetDataAsync(Dictionary<object, object> documentData, bool merge)
		{
			ArgumentNullException.ThrowIfNull(documentData);
			var fields = (NSDictionary)FieldValues.ToNative(documentData);
			var firestore = parent.firestore;
			lock (firestore.Gate)
			{
				if (!firestore.Collections.TryGetValue(parent.Path, out var collection))
				{
					firestore.Collections[parent.Path] = collection = new SortedDictionary<string, NSDictionary>(StringComparer.Ordinal);
				}
				collection[Id] = merge && collection.TryGetValue(Id, out var existing) ? FieldValues.Merge(existing, fields) : fields;
			}
			// The returned task is already complete; the SDK's task completes only after the
			// backend acknowledges the write.
			return Task.CompletedTask;
		}

		public Task<DocumentSnapshot> GetDocumentAsync()
		{
			var firestore = parent.firestore;
			lock (firestore.Gate)
			{
				NSDictionary fields = null;
				_ = firestore.Collections.TryGetValue(parent.Path, out var collection) && collection.TryGetValue(Id, out fields);
				return Task.FromResult(new DocumentSnapshot(this, fields));
			}
		}

		public Task DeleteDocumentAsync()
		{
			var firestore = parent.firestore;
			lock (firestore.Gate)
			{
				if (firestore.Collections.TryGetValue(parent.Path, out var collection) && collection.Remove(Id) && collection.Count == 0)
				{
					firestore.Collections.Remove(parent.Path);
				}
			}
			return Task.CompletedTask;
		}
	}

	public class DocumentSnapshot : NSObject
	{
		readonly NSDictionary fields;

		internal DocumentSnapshot(DocumentReference reference, NSDictionary fields)
		{
			Reference = reference;
			this.fields = fields;
		}

		public DocumentReference Reference { get; }

		public string Id => Reference.Id;

		public bool Exists => fields != null;

		// A copy of the document's fields (null when there is no document).
		public NSDictionary Data => fields == null ? null : (NSDictionary)FieldValues.Copy(fields);
	}

	public class QuerySnapshot : NSObject
	{
		internal QuerySnapshot(DocumentSnapshot[] documents) => Documents = documents;

		public DocumentSnapshot[] Documents { get; }

		public nuint Count => (nuint)Documents.Length;

		public bool IsEmpty => Documents.Length == 0;
	}

	static class FieldValues
	{
		public static NSObject ToNative(object value)
		{
			switch (value)
			{
				case null:
					return NSNull.Null;
				case NSObject native:
					return Copy(native);
				case string s:
					return new NSString(s);
				case bool b:
					return new NSNumber(b);
				case sbyte or byte or short or ushort or int or uint or long:
					return new NSNumber(Convert.ToInt64(value));
				case ulong u:
					return new NSNumber(u);
				case float or double or decimal:
					return new NSNumber(Convert.ToDouble(value));
				case DateTime d:
					// A date is stored and read back as NSDate; the SDK gives stored dates back as
					// Timestamp objects.
					return (NSDate)d;
				case DateTimeOffset d:
					return (NSDate)d.UtcDateTime;
				case IDictionary dictionary:
					var result = new NSMutableDictionary();
					foreach (DictionaryEntry entry in dictionary)
					{
						result[entry.Key?.ToString() ?? throw new ArgumentException("A field name can't be null")] = ToNative(entry.Value);
					}
					return result;
				case IEnumerable list:
					var array = new NSMutableArray();
					foreach (var item in list)
					{
						array.Add(ToNative(item));
					}
					return array;
				default:
					throw new ArgumentException($"Unsupported type: {value.GetType().Name}");
			}
		}

		// A deep copy, so what is stored is not changed by its callers (and theirs not by later writes).
		public static NSObject Copy(NSObject value)
		{
			switch (value)
			{
				case NSDictionary dictionary:
					var result = new NSMutableDictionary();
					foreach (var pair in dictionary)
					{
						result[pair.Key] = Copy(pair.Value);
					}
					return result;
				case NSArray array:
					var list = new NSMutableArray();
					foreach (var item in array)
					{
						list.Add(Copy(item));
					}
					return list;
				default:
					return value;
			}
		}

		public static NSDictionary Merge(NSDictionary existing, NSDictionary fields)
		{
			var result = (NSMutableDictionary)Copy(existing);
			foreach (var pair in fields)
			{
				result[pair.Key] = result[pair.Key] is NSDictionary inner && pair.Value is NSDictionary update ? Merge(inner, update) : Copy(pair.Value);
			}
			return result;
		}
	}
}
