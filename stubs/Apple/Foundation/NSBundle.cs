// Stands in for Foundation's NSBundle (the app bundle and its nibs) and NSUserActivity.
using System.Reflection;
using ObjCRuntime;

namespace Foundation
{
	public class NSBundle : NSObject
	{
		public static NSBundle MainBundle { get; } = new NSBundle(AppContext.BaseDirectory);

		NSBundle(string path)
		{
			BundlePath = path;
		}

		public string BundlePath { get; }

		public string ResourcePath => BundlePath;

		public string BundleIdentifier => Assembly.GetEntryAssembly()?.GetName().Name;

		// Loads the nib named nibName: the object whose class is registered under that name ([Register] or class name),
		// made as a nib makes it (through its handle constructor), its outlets connected and AwakeFromNib called.
		// A name with no such class gives an empty array, as a missing nib does.
		public NSArray LoadNib(string nibName, NSObject owner, NSDictionary options)
		{
			var type = FindNibClass(nibName);
			return type == null ? new NSArray() : NSArray.FromNSObjects(Instantiate(type));
		}

		internal static Type FindNibClass(string name)
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.IsDynamic)
				{
					continue;
				}
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types.Where(t => t != null).ToArray();
				}
				foreach (var type in types)
				{
					if (!type.IsAbstract && typeof(NSObject).IsAssignableFrom(type)
						&& (type.GetCustomAttribute<RegisterAttribute>(false)?.Name == name || type.Name == name))
					{
						return type;
					}
				}
			}
			return null;
		}

		internal static NSObject Instantiate(Type type)
		{
			var obj = Create(type);
			ConnectOutlets(obj, 0);
			obj.AwakeFromNib();
			return obj;
		}

		static NSObject Create(Type type)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (var ctor in type.GetConstructors(flags))
			{
				var parameters = ctor.GetParameters();
				if (parameters.Length == 1 && (parameters[0].ParameterType == typeof(IntPtr) || parameters[0].ParameterType == typeof(NativeHandle)))
				{
					return (NSObject)ctor.Invoke(new object[] { parameters[0].ParameterType == typeof(IntPtr) ? IntPtr.Zero : NativeHandle.Zero });
				}
			}
			return (NSObject)Activator.CreateInstance(type, true);
		}

		// Each [Outlet] property still empty gets an object of its declared type (outlet collections an empty array).
		static void ConnectOutlets(NSObject obj, int depth)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var type = obj.GetType(); type != null && type != typeof(NSObject); type = type.BaseType)
			{
				foreach (var property in type.GetProperties(flags | BindingFlags.DeclaredOnly))
				{
					if (property.GetCustomAttribute<OutletAttribute>() == null || !property.CanWrite || property.GetValue(obj) != null)
					{
						continue;
					}
					var propertyType = property.PropertyType;
					if (propertyType.IsArray)
					{
						property.SetValue(obj, Array.CreateInstance(propertyType.GetElementType(), 0));
					}
					else if (!propertyType.IsAbstract && typeof(NSObject).IsAssignableFrom(propertyType) && depth < 8)
					{
						var outlet = Create(propertyType);
						ConnectOutlets(outlet, depth + 1);
						property.SetValue(obj, outlet);
						NibLoaded?.Invoke(obj, outlet);
						outlet.AwakeFromNib();
					}
				}
			}
		}

		// Tells the view layer that a nib placed child inside parent (UIKit adds it as a subview).
		internal static Action<NSObject, NSObject> NibLoaded;
	}

	public class NSUserActivity : NSObject
	{
		public NSUserActivity(string activityType)
		{
			ActivityType = activityType;
		}

		public string ActivityType { get; }
		public NSUrl WebPageUrl { get; set; }
		public string Title { get; set; }
		public NSDictionary UserInfo { get; set; }
	}

	public static class NSUserActivityType
	{
		public static NSString BrowsingWeb { get; } = new NSString("NSUserActivityTypeBrowsingWeb");
	}
}
