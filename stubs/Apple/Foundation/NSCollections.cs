// Stands in for Foundation's collections: NSDictionary, NSArray, NSSet (and their mutable forms), NSEnumerator, NSIndexPath.
using System.Collections;
using ObjCRuntime;

namespace Foundation
{
	public class NSDictionary : NSObject, IDictionary<NSObject, NSObject>
	{
		// Keys and values in insertion order; a null value is held as NSNull, as Foundation does.
		protected readonly Dictionary<NSObject, NSObject> items = new();

		public NSDictionary()
		{
		}

		public NSDictionary(NSDictionary other)
		{
			foreach (var pair in other.items)
			{
				items[pair.Key] = pair.Value;
			}
		}

		public static NSDictionary FromObjectAndKey(NSObject obj, NSObject key) => FromObjectsAndKeys(new[] { obj }, new[] { key });

		public static NSDictionary FromObjectsAndKeys(NSObject[] objects, NSObject[] keys) => Fill(new NSDictionary(), objects, keys);

		public static NSDictionary FromObjectsAndKeys(object[] objects, object[] keys) =>
			Fill(new NSDictionary(), objects.Select(FromObject).ToArray(), keys.Select(FromObject).ToArray());

		protected static T Fill<T>(T dictionary, NSObject[] objects, NSObject[] keys) where T : NSDictionary
		{
			if (objects.Length != keys.Length)
			{
				throw new ArgumentException("The keys and objects arrays have different sizes");
			}
			for (var i = 0; i < keys.Length; i++)
			{
				dictionary.items[keys[i] ?? throw new ArgumentNullException(nameof(keys))] = objects[i] ?? NSNull.Null;
			}
			return dictionary;
		}

		public nuint Count => (nuint)items.Count;

		public NSObject[] Keys => items.Keys.ToArray();

		public NSObject[] Values => items.Values.ToArray();

		public virtual NSObject this[NSObject key]
		{
			get => key != null && items.TryGetValue(key, out var value) ? value : null;
			set => throw new NotSupportedException("NSDictionary is immutable");
		}

		public virtual NSObject this[string key]
		{
			get => this[(NSObject)new NSString(key)];
			set => throw new NotSupportedException("NSDictionary is immutable");
		}

		public NSObject this[NSString key]
		{
			get => this[(NSObject)key];
			set => this[(NSObject)key] = value;
		}

		public NSObject ObjectForKey(NSObject key) => this[key];

		public NSObject ValueForKey(NSString key) => this[(NSObject)key];

		public bool ContainsKey(NSObject key) => key != null && items.ContainsKey(key);

		public bool TryGetValue(NSObject key, out NSObject value) => items.TryGetValue(key, out value);

		public IEnumerator<KeyValuePair<NSObject, NSObject>> GetEnumerator() => items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		public override string ToString() => "{" + string.Join("; ", items.Select(p => $"{p.Key} = {p.Value}")) + "}";

		ICollection<NSObject> IDictionary<NSObject, NSObject>.Keys => items.Keys;
		ICollection<NSObject> IDictionary<NSObject, NSObject>.Values => items.Values;
		int ICollection<KeyValuePair<NSObject, NSObject>>.Count => items.Count;
		bool ICollection<KeyValuePair<NSObject, NSObject>>.IsReadOnly => !(this is NSMutableDictionary);
		void IDictionary<NSObject, NSObject>.Add(NSObject key, NSObject value) => this[key] = value;
		bool IDictionary<NSObject, NSObject>.Remove(NSObject key) => RemoveKey(key);
		void ICollection<KeyValuePair<NSObject, NSObject>>.Add(KeyValuePair<NSObject, NSObject> item) => this[item.Key] = item.Value;
		void ICollection<KeyValuePair<NSObject, NSObject>>.Clear() => ClearAll();
		bool ICollection<KeyValuePair<NSObject, NSObject>>.Contains(KeyValuePair<NSObject, NSObject> item) => ((ICollection<KeyValuePair<NSObject, NSObject>>)items).Contains(item);
		void ICollection<KeyValuePair<NSObject, NSObject>>.CopyTo(KeyValuePair<NSObject, NSObject>[] array, int index) => ((ICollection<KeyValuePair<NSObject, NSObject>>)items).CopyTo(array, index);
		bool ICollection<KeyValuePair<NSObject, NSObject>>.Remove(KeyValuePair<NSObject, NSObject> item) => RemoveKey(item.Key);

		protected virtual bool RemoveKey(NSObject key) => throw new NotSupportedException("NSDictionary is immutable");

		protected virtual void ClearAll() => throw new NotSupportedException("NSDictionary is immutable");
	}

	public class NSMutableDictionary : NSDictionary
	{
		public NSMutableDictionary()
		{
		}

		public NSMutableDictionary(NSDictionary other) : base(other)
		{
		}

		public static new NSMutableDictionary FromObjectAndKey(NSObject obj, NSObject key) => FromObjectsAndKeys(new[] { obj }, new[] { key });

		public static new NSMutableDictionary FromObjectsAndKeys(NSObject[] objects, NSObject[] keys) => Fill(new NSMutableDictionary(), objects, keys);

		public override NSObject this[NSObject key]
		{
			get => base[key];
			// A null value is stored here as NSNull. Foundation's setObject:forKey: raises an
			// exception for a nil object instead.
			set => items[key ?? throw new ArgumentNullException(nameof(key))] = value ?? NSNull.Null;
		}

		public override NSObject this[string key]
		{
			get => base[key];
			set => this[(NSObject)new NSString(key)] = value;
		}

		public void Add(NSObject key, NSObject value) => this[key] = value;

		public void SetValueForKey(NSObject value, NSString key) => this[(NSObject)key] = value;

		public void AddEntries(NSDictionary other)
		{
			foreach (var pair in other)
			{
				this[pair.Key] = pair.Value;
			}
		}

		public bool Remove(NSObject key) => RemoveKey(key);

		public void RemoveObjectForKey(NSObject key) => RemoveKey(key);

		public void Clear() => ClearAll();

		protected override bool RemoveKey(NSObject key) => key != null && items.Remove(key);

		protected override void ClearAll() => items.Clear();
	}

	public class NSArray : NSObject, IEnumerable<NSObject>
	{
		// Elements in order; a null element is held as NSNull, as Foundation does.
		protected readonly List<NSObject> items = new();

		public NSArray()
		{
		}

		public static NSArray FromNSObjects(params NSObject[] items) => Fill(new NSArray(), items);

		public static NSArray FromObjects(params object[] items) => Fill(new NSArray(), items.Select(FromObject).ToArray());

		public static NSArray FromStrings(params string[] items) => Fill(new NSArray(), items.Select(s => s == null ? null : new NSString(s)).ToArray());

		public static T[] FromArray<T>(NSArray array) where T : NSObject => array?.items.Select(i => i as T).ToArray();

		protected static T Fill<T>(T array, IEnumerable<NSObject> items) where T : NSArray
		{
			array.items.AddRange(items.Select(i => i ?? NSNull.Null));
			return array;
		}

		public nuint Count => (nuint)items.Count;

		// The handle of the element at index (Runtime.GetNSObject turns it back into the object).
		public NativeHandle ValueAt(nuint index) => items[checked((int)index)].Handle;

		public T GetItem<T>(nuint index) where T : class, INativeObject => items[checked((int)index)] as T;

		public T[] ToArray<T>() where T : NSObject => FromArray<T>(this);

		public bool Contains(NSObject obj) => items.Contains(obj);

		/// <summary>
		/// An object that is not found gives -1 cast to nuint here, which sets all bits. Foundation
		/// returns NSNotFound, which equals NSIntegerMax.
		/// </summary>
		public nuint IndexOf(NSObject obj) => (nuint)items.IndexOf(obj);

		public IEnumerator<NSObject> GetEnumerator() => items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		public override string ToString() => "(" + string.Join(", ", items) + ")";
	}

	public class NSMutableArray : NSArray
	{
		public NSMutableArray()
		{
		}

		public static new NSMutableArray FromNSObjects(params NSObject[] items) => Fill(new NSMutableArray(), items);

		public void Add(NSObject obj) => items.Add(obj ?? throw new ArgumentNullException(nameof(obj)));

		public void Insert(NSObject obj, nint index) => items.Insert((int)index, obj ?? throw new ArgumentNullException(nameof(obj)));

		public void RemoveObject(nint index) => items.RemoveAt((int)index);

		public void RemoveAllObjects() => items.Clear();
	}

	public class NSSet : NSObject, IEnumerable<NSObject>
	{
		protected readonly List<NSObject> items = new();

		public NSSet(params NSObject[] objs)
		{
			foreach (var obj in objs)
			{
				AddItem(obj);
			}
		}

		protected void AddItem(NSObject obj)
		{
			if (!items.Contains(obj ?? throw new ArgumentNullException(nameof(obj))))
			{
				items.Add(obj);
			}
		}

		public nuint Count => (nuint)items.Count;

		public NSObject AnyObject => items.Count > 0 ? items[0] : null;

		public bool Contains(NSObject obj) => items.Contains(obj);

		public T[] ToArray<T>() where T : NSObject => items.OfType<T>().ToArray();

		public NSObject[] ToArray() => items.ToArray();

		public IEnumerator<NSObject> GetEnumerator() => items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class NSMutableSet : NSSet
	{
		public NSMutableSet(params NSObject[] objs) : base(objs)
		{
		}

		public void Add(NSObject obj) => AddItem(obj);

		public void Remove(NSObject obj) => items.Remove(obj);

		public void RemoveAll() => items.Clear();
	}

	public class NSEnumerator : NSObject
	{
		readonly IEnumerator<NSObject> enumerator;

		// Walks the given objects (the stand-in's way to make one; Foundation hands them out from its collections).
		public NSEnumerator(IEnumerable<NSObject> objects)
		{
			// The objects are copied when the enumerator is made, so later changes to the source
			// are not seen. Foundation counts changing a mutable collection while enumerating it
			// as an error.
			enumerator = objects.ToList().GetEnumerator();
		}

		public NSObject NextObject() => enumerator.MoveNext() ? enumerator.Current : null;
	}

	public class NSIndexPath : NSObject, IComparable<NSIndexPath>
	{
		readonly nint[] indexes;

		NSIndexPath(params nint[] indexes)
		{
			this.indexes = indexes;
		}

		public static NSIndexPath Create(params nint[] indexes) => new NSIndexPath((nint[])indexes.Clone());

		public static NSIndexPath FromRowSection(nint row, nint section) => new NSIndexPath(section, row);

		public static NSIndexPath FromItemSection(nint item, nint section) => new NSIndexPath(section, item);

		public nuint Length => (nuint)indexes.Length;

		// int, as the app's callers index lists with them directly.
		public int Section => indexes.Length > 0 ? (int)indexes[0] : 0;

		/// <summary>
		/// A missing position gives 0 here. Foundation's indexAtPosition: gives NSNotFound for a
		/// position past the length.
		/// </summary>
		public int Row => indexes.Length > 1 ? (int)indexes[1] : 0;

		public int Item => Row;

		public nint[] GetIndexes() => (nint[])indexes.Clone();

		public int CompareTo(NSIndexPath other)
		{
			for (var i = 0; i < Math.Min(indexes.Length, other.indexes.Length); i++)
			{
				var c = indexes[i].CompareTo(other.indexes[i]);
				if (c != 0)
				{
					return c;
				}
			}
			return indexes.Length.CompareTo(other.indexes.Length);
		}

		public nint Compare(NSIndexPath other) => CompareTo(other);

		public override bool Equals(object obj) => obj is NSIndexPath other && CompareTo(other) == 0;

		public override int GetHashCode() => indexes.Aggregate(17, (h, i) => h * 31 + i.GetHashCode());

		public override string ToString() => "{length = " + indexes.Length + ", path = " + string.Join(" - ", indexes) + "}";
	}
}
