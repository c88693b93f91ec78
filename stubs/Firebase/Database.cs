// Stands in for Firebase.Database (the Realtime Database) and its backend: one tree of JSON values for the whole process.
// References read and write it (SetValue, UpdateChildValues, RemoveValue, GetData), GetChildByAutoId makes time-ordered
// push ids, queries order by key, child or value, filter by start/end values and limit to the first/last children, and
// observers are fired Value, ChildAdded, ChildChanged, ChildMoved and ChildRemoved events whenever the tree changes
// (a lasting observer on the app's main thread, when the app runs one, as the iOS SDK calls back on the main queue).
// Values cross as Foundation types: NSDictionary (and NSArray) for objects, NSString and NSNumber for leaves, NSNull for none.
using System.Collections.Immutable;
using System.Globalization;
using System.Security.Cryptography;
using Foundation;

namespace Firebase.Database
{
	public enum DataEventType
	{
		ChildAdded,
		ChildRemoved,
		ChildChanged,
		ChildMoved,
		Value,
	}

	public class Database : NSObject
	{
		internal readonly DataTree Tree = new();

		public static Database DefaultInstance { get; } = new Database();

		public DatabaseReference GetRootReference() => new DatabaseReference(this, Array.Empty<string>());

		public DatabaseReference GetReferenceFromPath(string path) => new DatabaseReference(this, DataPath.Split(path));
	}

	public class DatabaseQuery : NSObject
	{
		internal readonly Database database;
		internal readonly string[] path;
		internal readonly QuerySpec spec;

		internal DatabaseQuery(Database database, string[] path, QuerySpec spec)
		{
			this.database = database;
			this.path = path;
			this.spec = spec;
		}

		public DatabaseReference Reference => new DatabaseReference(database, path);

		public DatabaseQuery GetQueryOrderedByKey() => With(spec with { Order = QueryOrder.Key, OrderChild = null });

		public DatabaseQuery GetQueryOrderedByChild(string key) => With(spec with { Order = QueryOrder.Child, OrderChild = DataPath.Split(key) });

		public DatabaseQuery GetQueryOrderedByValue() => With(spec with { Order = QueryOrder.Value, OrderChild = null });

		public DatabaseQuery GetQueryLimitedToFirst(nuint limit) => With(spec with { Limit = (int)limit, LimitToFirst = true });

		public DatabaseQuery GetQueryLimitedToLast(nuint limit) => With(spec with { Limit = (int)limit, LimitToFirst = false });

		public DatabaseQuery GetQueryStartingAtValue(NSObject startValue) => With(spec with { Start = DataValues.FromNative(startValue), HasStart = true });

		public DatabaseQuery GetQueryEndingAtValue(NSObject endValue) => With(spec with { End = DataValues.FromNative(endValue), HasEnd = true });

		public DatabaseQuery GetQueryEqualToValue(NSObject value)
		{
			var v = DataValues.FromNative(value);
			return With(spec with { Start = v, HasStart = true, End = v, HasEnd = true });
		}

		DatabaseQuery With(QuerySpec newSpec) => new DatabaseQuery(database, path, newSpec);

		public nuint ObserveEvent(DataEventType eventType, Action<DataSnapshot, string> block) => ObserveEvent(eventType, block, null);

		public nuint ObserveEvent(DataEventType eventType, Action<DataSnapshot, string> block, Action<NSError> cancelBlock) =>
			database.Tree.Observe(this, eventType, block ?? throw new ArgumentNullException(nameof(block)), once: false);

		public void ObserveSingleEvent(DataEventType eventType, Action<DataSnapshot, string> block) => ObserveSingleEvent(eventType, block, null);

		public void ObserveSingleEvent(DataEventType eventType, Action<DataSnapshot, string> block, Action<NSError> cancelBlock) =>
			database.Tree.Observe(this, eventType, block ?? throw new ArgumentNullException(nameof(block)), once: true);

		public void RemoveObserver(nuint handle) => database.Tree.RemoveObserver(handle);

		public void RemoveAllObservers() => database.Tree.RemoveObservers(path);

		public override string ToString() => "/" + string.Join("/", path);
	}

	public class DatabaseReference : DatabaseQuery
	{
		internal DatabaseReference(Database database, string[] path) : base(database, path, QuerySpec.Default)
		{
		}

		public string Key => path.Length == 0 ? null : path[^1];

		public DatabaseReference Parent => path.Length == 0 ? null : new DatabaseReference(database, path[..^1]);

		public DatabaseReference Root => new DatabaseReference(database, Array.Empty<string>());

		public Database Database => database;

		public DatabaseReference GetChild(string pathString) => new DatabaseReference(database, path.Concat(DataPath.Split(pathString)).ToArray());

		public DatabaseReference GetChildByAutoId() => GetChild(PushIds.Next());

		public void SetValue(NSObject value) => SetValue(value, null);

		public void SetValue(NSObject value, Action<NSError, DatabaseReference> completion)
		{
			var converted = DataValues.FromNative(value);
			database.Tree.Write(new[] { (path, converted) });
			completion?.Invoke(null, this);
		}

		public void UpdateChildValues(NSDictionary values) => UpdateChildValues(values, null);

		// Each key is a path below this location; the values there are replaced (NSNull removes them), the rest is kept.
		public void UpdateChildValues(NSDictionary values, Action<NSError, DatabaseReference> completion)
		{
			ArgumentNullException.ThrowIfNull(values);
			var writes = values.Select(pair => (path.Concat(DataPath.Split(pair.Key.ToString())).ToArray(), DataValues.FromNative(pair.Value))).ToArray();
			database.Tree.Write(writes);
			completion?.Invoke(null, this);
		}

		public void RemoveValue() => RemoveValue(null);

		public void RemoveValue(Action<NSError, DatabaseReference> completion)
		{
			database.Tree.Write(new[] { (path, (object)null) });
			completion?.Invoke(null, this);
		}

		public void GetData(Action<NSError, DataSnapshot> completion)
		{
			ArgumentNullException.ThrowIfNull(completion);
			var value = database.Tree.Read(path);
			completion(null, new DataSnapshot(this, value, null));
		}
	}

	public class DataSnapshot : NSObject
	{
		readonly object value;
		readonly IReadOnlyList<KeyValuePair<string, object>> children;

		// children: the children in query order (null: all of value's children, in key order).
		internal DataSnapshot(DatabaseReference reference, object value, IReadOnlyList<KeyValuePair<string, object>> children)
		{
			Reference = reference;
			this.value = value;
			this.children = children ?? (value is ImmutableSortedDictionary<string, object> node ? node.ToList() : new List<KeyValuePair<string, object>>());
		}

		public DatabaseReference Reference { get; }

		public string Key => Reference.Key;

		public bool Exists => value != null;

		public bool HasChildren => children.Count > 0;

		public nuint ChildrenCount => (nuint)children.Count;

		public NSEnumerator Children => new NSEnumerator(children.Select(c => new DataSnapshot(Reference.GetChild(c.Key), c.Value, null)));

		public NSObject GetValue() => DataValues.ToNative(value);

		public bool HasChild(string childPathString) => DataValues.At(value, DataPath.Split(childPathString)) != null;

		public DataSnapshot GetChildSnapshot(string childPathString) =>
			new DataSnapshot(Reference.GetChild(childPathString), DataValues.At(value, DataPath.Split(childPathString)), null);

		public override string ToString() => $"Snap ({Key}) {GetValue()}";
	}

	enum QueryOrder
	{
		Key,
		Child,
		Value,
	}

	record QuerySpec(QueryOrder Order, string[] OrderChild, object Start, bool HasStart, object End, bool HasEnd, int Limit, bool LimitToFirst)
	{
		// No ordering asked for: children in key order (the stand-in keeps no priorities).
		public static readonly QuerySpec Default = new(QueryOrder.Key, null, null, false, null, false, 0, true);

		// The children of node that this query gives, in its order.
		public List<KeyValuePair<string, object>> Apply(ImmutableSortedDictionary<string, object> node)
		{
			var items = node.AsEnumerable();
			if (Order != QueryOrder.Key)
			{
				items = items.OrderBy(c => c, Comparer<KeyValuePair<string, object>>.Create(CompareChildren));
			}
			if (HasStart)
			{
				items = items.Where(c => CompareToBound(c, Start) >= 0);
			}
			if (HasEnd)
			{
				items = items.Where(c => CompareToBound(c, End) <= 0);
			}
			var list = items.ToList();
			if (Limit > 0 && list.Count > Limit)
			{
				list = LimitToFirst ? list.GetRange(0, Limit) : list.GetRange(list.Count - Limit, Limit);
			}
			return list;
		}

		object OrderValue(KeyValuePair<string, object> child) => Order switch
		{
			QueryOrder.Child => DataValues.At(child.Value, OrderChild),
			QueryOrder.Value => child.Value,
			_ => child.Key,
		};

		int CompareChildren(KeyValuePair<string, object> a, KeyValuePair<string, object> b)
		{
			var c = DataValues.CompareValues(OrderValue(a), OrderValue(b));
			return c != 0 ? c : DataPath.CompareKeys(a.Key, b.Key);
		}

		int CompareToBound(KeyValuePair<string, object> child, object bound) => Order == QueryOrder.Key
			? DataPath.CompareKeys(child.Key, DataValues.LeafString(bound))
			: DataValues.CompareValues(OrderValue(child), bound);
	}

	// What a query sees: the value at its location and the children it gives, in order.
	sealed record QueryView(object Value, List<KeyValuePair<string, object>> Children)
	{
		public object SnapshotValue => Value is ImmutableSortedDictionary<string, object> && Children.Count == 0 ? null
			: Value is ImmutableSortedDictionary<string, object> ? DataValues.NodeOf(Children) : Value;
	}

	sealed class DataTree
	{
		readonly object gate = new();
		readonly object deliveryGate = new();
		readonly List<Observer> observers = new();
		readonly Queue<(Observer Observer, DataSnapshot Snapshot, string PreviousKey)> pending = new();
		object root;
		nuint lastHandle;

		sealed class Observer
		{
			public nuint Handle;
			public DatabaseQuery Query;
			public DataEventType EventType;
			public Action<DataSnapshot, string> Callback;
			public bool Once;
			public QueryView Last;
			public volatile bool Removed;
		}

		public object Read(string[] path)
		{
			lock (gate)
			{
				return DataValues.At(root, path);
			}
		}

		QueryView View(DatabaseQuery query)
		{
			var value = DataValues.At(root, query.path);
			return new QueryView(value, value is ImmutableSortedDictionary<string, object> node ? query.spec.Apply(node) : new());
		}

		// Applies the writes at once, then tells the observers what changed for them.
		public void Write(IEnumerable<(string[] Path, object Value)> writes)
		{
			lock (gate)
			{
				foreach (var (path, value) in writes)
				{
					root = DataValues.SetAt(root, path, 0, value);
				}
				foreach (var observer in observers.ToArray())
				{
					var old = observer.Last;
					observer.Last = View(observer.Query);
					Queue(observer, old, observer.Last, initial: false);
				}
			}
			Deliver();
		}

		public nuint Observe(DatabaseQuery query, DataEventType eventType, Action<DataSnapshot, string> callback, bool once)
		{
			nuint handle;
			lock (gate)
			{
				var observer = new Observer { Handle = ++lastHandle, Query = query, EventType = eventType, Callback = callback, Once = once, Last = View(query) };
				observers.Add(observer);
				// A new observer is told the present state: the value, or each child there as added.
				Queue(observer, new QueryView(null, new()), observer.Last, initial: true);
				handle = observer.Handle;
			}
			Deliver();
			return handle;
		}

		public void RemoveObserver(nuint handle)
		{
			lock (gate)
			{
				foreach (var observer in observers.Where(o => o.Handle == handle).ToArray())
				{
					observer.Removed = true;
					observers.Remove(observer);
				}
			}
		}

		public void RemoveObservers(string[] path)
		{
			lock (gate)
			{
				foreach (var observer in observers.Where(o => o.Query.path.SequenceEqual(path)).ToArray())
				{
					observer.Removed = true;
					observers.Remove(observer);
				}
			}
		}

		// Runs the queued callbacks in the order the changes were made, outside the tree's lock (a callback may read or
		// write again; its events follow in turn).
		void Deliver()
		{
			lock (deliveryGate)
			{
				while (true)
				{
					(Observer Observer, DataSnapshot Snapshot, string PreviousKey) next;
					lock (gate)
					{
						if (!pending.TryDequeue(out next))
						{
							return;
						}
					}
					if (!next.Observer.Once && NSRunLoop.Main is { IsStopped: false, IsRunLoopThread: false } main)
					{
						// As the iOS SDK does, a listener hears of changes on the main thread (when the app runs one).
						main.Perform(() =>
						{
							if (!next.Observer.Removed)
							{
								next.Observer.Callback(next.Snapshot, next.PreviousKey);
							}
						});
					}
					else if (next.Observer.Once || !next.Observer.Removed)
					{
						next.Observer.Callback(next.Snapshot, next.PreviousKey);
					}
				}
			}
		}

		void Queue(Observer observer, QueryView old, QueryView now, bool initial)
		{
			var reference = observer.Query.Reference;
			bool Add(DataSnapshot snapshot, string previousKey)
			{
				if (observer.Removed)
				{
					return false;
				}
				pending.Enqueue((observer, snapshot, previousKey));
				if (observer.Once)
				{
					observer.Removed = true;
					observers.Remove(observer);
				}
				return !observer.Once;
			}
			if (observer.EventType == DataEventType.Value)
			{
				var value = now.SnapshotValue;
				if (initial || !DataValues.Same(old.SnapshotValue, value))
				{
					Add(new DataSnapshot(reference, value, now.Children), null);
				}
				return;
			}
			var oldChildren = old.Children.ToDictionary(c => c.Key, c => c.Value);
			var oldPrevious = PreviousKeys(old.Children);
			var newChildren = now.Children.ToDictionary(c => c.Key, c => c.Value);
			var newPrevious = PreviousKeys(now.Children);
			IEnumerable<KeyValuePair<string, object>> children = observer.EventType switch
			{
				DataEventType.ChildRemoved => old.Children.Where(c => !newChildren.ContainsKey(c.Key)),
				DataEventType.ChildAdded => now.Children.Where(c => !oldChildren.ContainsKey(c.Key)),
				DataEventType.ChildChanged => now.Children.Where(c => oldChildren.TryGetValue(c.Key, out var was) && !DataValues.Same(was, c.Value)),
				// A changed child whose place among the others is not what it was.
				_ => now.Children.Where(c => oldChildren.TryGetValue(c.Key, out var was) && !DataValues.Same(was, c.Value)
					&& !string.Equals(Previous(oldPrevious, c.Key, k => newChildren.ContainsKey(k)), Previous(newPrevious, c.Key, k => oldChildren.ContainsKey(k)), StringComparison.Ordinal)),
			};
			foreach (var child in children)
			{
				var previousKey = observer.EventType == DataEventType.ChildRemoved ? null : newPrevious[child.Key];
				if (!Add(new DataSnapshot(reference.GetChild(child.Key), child.Value, null), previousKey))
				{
					return;
				}
			}
		}

		static Dictionary<string, string> PreviousKeys(List<KeyValuePair<string, object>> children)
		{
			var result = new Dictionary<string, string>();
			string previous = null;
			foreach (var child in children)
			{
				result[child.Key] = previous;
				previous = child.Key;
			}
			return result;
		}

		// The key before key in an order, skipping children that are not in both the old and the new one.
		static string Previous(Dictionary<string, string> previousKeys, string key, Func<string, bool> inOther)
		{
			var previous = previousKeys[key];
			while (previous != null && !inOther(previous))
			{
				previous = previousKeys[previous];
			}
			return previous;
		}
	}

	static class DataPath
	{
		public static string[] Split(string path) => (path ?? string.Empty).Split('/', StringSplitOptions.RemoveEmptyEntries);

		// Keys that are 32-bit integers come first, in numeric order; then the rest in string order.
		public static int CompareKeys(string a, string b)
		{
			if (a == null || b == null)
			{
				return a == null ? (b == null ? 0 : -1) : 1;
			}
			var aIsInt = TryInt(a, out var ai);
			var bIsInt = TryInt(b, out var bi);
			if (aIsInt && bIsInt)
			{
				return ai != bi ? ai.CompareTo(bi) : a.Length.CompareTo(b.Length);
			}
			if (aIsInt != bIsInt)
			{
				return aIsInt ? -1 : 1;
			}
			return string.CompareOrdinal(a, b);
		}

		static bool TryInt(string s, out int value) =>
			int.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value) && value.ToString(CultureInfo.InvariantCulture) == s;

		public static readonly IComparer<string> KeyComparer = Comparer<string>.Create(CompareKeys);
	}

	// The tree's values: null (none), NSString / NSNumber leaves (immutable, shared), and immutable nodes of children.
	static class DataValues
	{
		static readonly ImmutableSortedDictionary<string, object> EmptyNode = ImmutableSortedDictionary.Create<string, object>(DataPath.KeyComparer);

		public static ImmutableSortedDictionary<string, object> NodeOf(IEnumerable<KeyValuePair<string, object>> children) =>
			EmptyNode.AddRange(children);

		public static object At(object value, string[] path)
		{
			foreach (var key in path ?? Array.Empty<string>())
			{
				if (value is not ImmutableSortedDictionary<string, object> node || !node.TryGetValue(key, out value))
				{
					return null;
				}
			}
			return value;
		}

		// A copy of value with newValue at path[index..]; nodes left empty are dropped.
		public static object SetAt(object value, string[] path, int index, object newValue)
		{
			if (index == path.Length)
			{
				return newValue;
			}
			var node = value as ImmutableSortedDictionary<string, object> ?? EmptyNode;
			node.TryGetValue(path[index], out var child);
			var newChild = SetAt(child, path, index + 1, newValue);
			node = newChild == null ? node.Remove(path[index]) : node.SetItem(path[index], newChild);
			return node.Count == 0 ? null : node;
		}

		public static object FromNative(NSObject value)
		{
			switch (value)
			{
				case null:
				case NSNull:
					return null;
				case NSString:
				case NSNumber:
					return value;
				case NSDictionary dictionary:
					return Node(dictionary.Select(p => new KeyValuePair<string, object>(p.Key.ToString(), FromNative(p.Value))));
				case NSArray array:
					return Node(array.Select((item, i) => new KeyValuePair<string, object>(i.ToString(CultureInfo.InvariantCulture), FromNative(item))));
				default:
					throw new ArgumentException($"Cannot store object of type {value.GetType().Name}; only NSString, NSNumber, NSDictionary, NSArray and NSNull can be stored.");
			}
		}

		static object Node(IEnumerable<KeyValuePair<string, object>> children)
		{
			var node = NodeOf(children.Where(c => c.Value != null));
			return node.Count == 0 ? null : node;
		}

		// A node whose keys are 0..n-1 (most of them present) comes back as an array, as the service does.
		public static NSObject ToNative(object value)
		{
			switch (value)
			{
				case null:
					return NSNull.Null;
				case ImmutableSortedDictionary<string, object> node:
					var indexes = node.Keys.Select(k => int.TryParse(k, NumberStyles.None, CultureInfo.InvariantCulture, out var i) && i.ToString(CultureInfo.InvariantCulture) == k ? i : -1).ToList();
					if (indexes.All(i => i >= 0) && indexes.Max() < 2 * node.Count)
					{
						var array = new NSMutableArray();
						var items = new NSObject[indexes.Max() + 1];
						foreach (var (key, child) in node)
						{
							items[int.Parse(key, CultureInfo.InvariantCulture)] = ToNative(child);
						}
						foreach (var item in items)
						{
							array.Add(item ?? NSNull.Null);
						}
						return array;
					}
					var dictionary = new NSMutableDictionary();
					foreach (var (key, child) in node)
					{
						dictionary[key] = ToNative(child);
					}
					return dictionary;
				default:
					return (NSObject)value;
			}
		}

		public static bool Same(object a, object b)
		{
			if (a is ImmutableSortedDictionary<string, object> x && b is ImmutableSortedDictionary<string, object> y)
			{
				return x.Count == y.Count && x.All(p => y.TryGetValue(p.Key, out var other) && Same(p.Value, other));
			}
			return a == null ? b == null : b != null && Rank(a) == Rank(b) && CompareValues(a, b) == 0;
		}

		public static string LeafString(object value) => value switch
		{
			null => null,
			NSNumber n => n.StringValue,
			_ => value.ToString(),
		};

		// null < false < true < numbers < strings < objects.
		static int Rank(object value) => value switch
		{
			null => 0,
			NSNumber n when n.ObjCType == "c" || n.ObjCType == "B" => n.BoolValue ? 2 : 1,
			NSNumber => 3,
			NSString => 4,
			_ => 5,
		};

		public static int CompareValues(object a, object b)
		{
			var ra = Rank(a);
			var rb = Rank(b);
			if (ra != rb)
			{
				return ra.CompareTo(rb);
			}
			return ra switch
			{
				3 => ((NSNumber)a).DoubleValue.CompareTo(((NSNumber)b).DoubleValue),
				4 => string.CompareOrdinal(a.ToString(), b.ToString()),
				_ => 0,
			};
		}
	}

	// Push ids: 8 characters of the time in milliseconds and 12 random ones, in an alphabet whose order is that of its
	// characters, so ids sort by creation time; ids made in the same millisecond count up from the last one.
	static class PushIds
	{
		const string Alphabet = "-0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ_abcdefghijklmnopqrstuvwxyz";
		static readonly object gate = new();
		static readonly int[] lastRandom = new int[12];
		static long lastTime;

		public static string Next()
		{
			lock (gate)
			{
				var now = Math.Max(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), lastTime);
				if (now != lastTime)
				{
					for (var i = 0; i < lastRandom.Length; i++)
					{
						lastRandom[i] = RandomNumberGenerator.GetInt32(Alphabet.Length);
					}
				}
				else
				{
					var i = lastRandom.Length - 1;
					for (; i >= 0 && lastRandom[i] == Alphabet.Length - 1; i--)
					{
						lastRandom[i] = 0;
					}
					if (i < 0)
					{
						// All 12 counted out within one millisecond: move on to the next.
						lastTime = now + 1;
						return Next();
					}
					lastRandom[i]++;
				}
				lastTime = now;
				var chars = new char[20];
				var time = now;
				for (var i = 7; i >= 0; i--)
				{
					chars[i] = Alphabet[(int)(time % 64)];
					time /= 64;
				}
				for (var i = 0; i < 12; i++)
				{
					chars[8 + i] = Alphabet[lastRandom[i]];
				}
				return new string(chars);
			}
		}
	}
}
