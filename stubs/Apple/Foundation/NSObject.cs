// Stands in for Foundation's NSObject (the root of the Objective-C object graph) and the binding attributes.
using System.Globalization;
using System.Reflection;
using ObjCRuntime;

namespace Foundation
{
	public class NSObject : INativeObject, IDisposable
	{
		IntPtr handle;

		public NSObject()
		{
			handle = Runtime.Register(this, IntPtr.Zero);
		}

		// The peer of an existing native object (as objects loaded from a nib are made).
		protected internal NSObject(NativeHandle handle)
		{
			this.handle = Runtime.Register(this, handle);
		}

		public NativeHandle Handle => handle;

		/// <summary>
		/// In the platform NSObject, ToString returns Description, which asks the native object for
		/// its description; this stub does the reverse, so a subclass that overrides only
		/// Description does not change ToString here.
		/// </summary>
		public virtual string Description => ToString();

		public virtual void AwakeFromNib()
		{
		}

		// Calls this object's method exported under the selector after the delay (in seconds), on the calling thread's context.
		public virtual void PerformSelector(Selector selector, NSObject withObject, double afterDelay)
		{
			var method = selector.FindMethod(this) ?? throw new ArgumentException($"unrecognized selector sent to instance: {selector.Name}");
			var args = method.GetParameters().Length == 0 ? Array.Empty<object>() : new object[] { withObject };
			RunLater(() => method.Invoke(this, args), afterDelay);
		}

		// Runs the action after the delay on the calling thread's context (the run loop), or on the thread pool without one.
		internal static void RunLater(Action action, double delaySeconds = 0)
		{
			var context = SynchronizationContext.Current;
			Task.Delay(TimeSpan.FromSeconds(Math.Max(0, delaySeconds))).ContinueWith(_ =>
			{
				if (context != null)
				{
					context.Post(_ => action(), null);
				}
				else
				{
					action();
				}
			});
		}

		/// <summary>
		/// Unlike Xamarin and .NET for iOS, where InvokeOnMainThread blocks until the action has
		/// run on the main thread, this stub only queues the action through MAUI's
		/// BeginInvokeOnMainThread and returns at once.
		/// </summary>
		public void InvokeOnMainThread(Action action) => Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(action);

		public void BeginInvokeOnMainThread(Action action) => Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(action);

		public static NSObject FromObject(object obj)
		{
			switch (obj)
			{
				case null:
					return NSNull.Null;
				case NSObject nsObject:
					return nsObject;
				case string s:
					return new NSString(s);
				case bool b:
					return new NSNumber(b);
				case sbyte v:
					return new NSNumber(v);
				case byte v:
					return new NSNumber(v);
				case short v:
					return new NSNumber(v);
				case ushort v:
					return new NSNumber(v);
				case int v:
					return new NSNumber(v);
				case uint v:
					return new NSNumber(v);
				case long v:
					return new NSNumber(v);
				case ulong v:
					return new NSNumber(v);
				case float v:
					return new NSNumber(v);
				case double v:
					return new NSNumber(v);
				case nfloat v:
					return new NSNumber((double)v);
				case DateTime v:
					return (NSDate)v;
				case Uri v:
					return new NSUrl(v.OriginalString);
				default:
					throw new ArgumentException($"Don't know how to create an NSObject for {obj.GetType()}");
			}
		}

		~NSObject()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (handle != IntPtr.Zero)
			{
				Runtime.Unregister(handle);
				handle = IntPtr.Zero;
			}
		}

		internal static string Format(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute()
		{
		}

		public RegisterAttribute(string name) => Name = name;

		public RegisterAttribute(string name, bool isWrapper)
		{
			Name = name;
			IsWrapper = isWrapper;
		}

		public string Name { get; set; }
		public bool IsWrapper { get; set; }
	}

	public enum ArgumentSemantic
	{
		None = -1,
		Assign = 0,
		Copy = 1,
		Retain = 2,
		Weak = 3,
		Strong = Retain,
		UnsafeUnretained = Assign,
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
	public class ExportAttribute : Attribute
	{
		public ExportAttribute()
		{
		}

		public ExportAttribute(string selector) => Selector = selector;

		public ExportAttribute(string selector, ArgumentSemantic semantic)
		{
			Selector = selector;
			ArgumentSemantic = semantic;
		}

		public string Selector { get; set; }
		public ArgumentSemantic ArgumentSemantic { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class OutletAttribute : Attribute
	{
		public OutletAttribute()
		{
		}

		public OutletAttribute(string name) => Name = name;

		public string Name { get; set; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ActionAttribute : ExportAttribute
	{
		public ActionAttribute()
		{
		}

		public ActionAttribute(string selector) : base(selector)
		{
		}
	}
}
