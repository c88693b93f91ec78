// Stands in for ObjCRuntime (the Objective-C runtime bridge): native handles, selectors, the handle-to-object table and NMath.
using System.Collections.Concurrent;
using System.Reflection;
using Foundation;

namespace ObjCRuntime
{
	public interface INativeObject
	{
		NativeHandle Handle { get; }
	}

	public readonly struct NativeHandle : IEquatable<NativeHandle>
	{
		readonly IntPtr handle;

		public NativeHandle(IntPtr handle) => this.handle = handle;

		public static readonly NativeHandle Zero = default;
		public IntPtr Handle => handle;

		public static implicit operator IntPtr(NativeHandle value) => value.handle;
		public static implicit operator NativeHandle(IntPtr value) => new NativeHandle(value);
		public static bool operator ==(NativeHandle a, NativeHandle b) => a.handle == b.handle;
		public static bool operator !=(NativeHandle a, NativeHandle b) => a.handle != b.handle;
		public bool Equals(NativeHandle other) => handle == other.handle;
		public override bool Equals(object obj) => obj is NativeHandle other && Equals(other);
		public override int GetHashCode() => handle.GetHashCode();
		public override string ToString() => "0x" + handle.ToString("x");
	}

	public class Selector
	{
		public Selector(string name) => Name = name;

		public string Name { get; }

		public override string ToString() => Name;

		// The method of target exported under this selector ([Export("name")]), or for "setName:" the setter of
		// the property exported as "name"; null when there is none.
		internal MethodInfo FindMethod(object target)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			var setterOf = Name.StartsWith("set") && Name.EndsWith(":") && Name.Length > 4
				? char.ToLowerInvariant(Name[3]) + Name.Substring(4, Name.Length - 5)
				: null;
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				foreach (var method in type.GetMethods(flags))
				{
					if (method.GetCustomAttribute<ExportAttribute>()?.Selector == Name)
					{
						return method;
					}
				}
				if (setterOf != null)
				{
					foreach (var property in type.GetProperties(flags))
					{
						if (property.CanWrite && property.GetCustomAttribute<ExportAttribute>()?.Selector == setterOf)
						{
							return property.GetSetMethod(true);
						}
					}
				}
			}
			return null;
		}
	}

	public static class Runtime
	{
		static long lastHandle = 0x1000;
		static readonly ConcurrentDictionary<IntPtr, WeakReference<NSObject>> objects = new();

		internal static IntPtr Register(NSObject obj, IntPtr handle)
		{
			if (handle == IntPtr.Zero)
			{
				// With no native side, an object made without a handle gets an invented one, 16
				// past the last given: the first is 0x1010, the next 0x1020.
				handle = new IntPtr(Interlocked.Add(ref lastHandle, 16));
			}
			objects[handle] = new WeakReference<NSObject>(obj);
			return handle;
		}

		internal static void Unregister(IntPtr handle) => objects.TryRemove(handle, out _);

		public static NSObject GetNSObject(NativeHandle handle) => GetNSObject<NSObject>(handle);

		public static T GetNSObject<T>(NativeHandle handle) where T : NSObject
		{
			if (handle == NativeHandle.Zero)
			{
				return null;
			}
			// A handle that is not in the table, or whose object was collected, gives null here,
			// whereas .NET for iOS would make a managed wrapper for a live native object it had
			// not seen.
			return objects.TryGetValue(handle, out var reference) && reference.TryGetTarget(out var obj) ? obj as T : null;
		}
	}

	public static class NMath
	{
		public static readonly nfloat PI = (nfloat)Math.PI;
		public static nfloat Abs(nfloat value) => nfloat.Abs(value);
		public static nfloat Min(nfloat a, nfloat b) => nfloat.Min(a, b);
		public static nfloat Max(nfloat a, nfloat b) => nfloat.Max(a, b);
		public static nfloat Sqrt(nfloat value) => nfloat.Sqrt(value);
		public static nfloat Floor(nfloat value) => nfloat.Floor(value);
		public static nfloat Ceiling(nfloat value) => nfloat.Ceiling(value);
		public static nfloat Round(nfloat value) => nfloat.Round(value);
	}
}
