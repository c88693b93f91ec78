using System;

namespace LanvaNix.Services.Firebase
{
	public class FirebaseUserEventArgs : EventArgs
	{
		public FirebaseUser User { get; }

		public FirebaseUserEventArgs(FirebaseUser user)
		{
			User = user;
		}
	}

	/// <summary>
	/// Represents a child listener for Firebase Realtime Database.
	/// </summary>
	public class FirebaseChildListener : IDisposable
	{
		internal Action PlatformDispose { get; set; }

		public virtual void Dispose()
		{
			RemoveListener();
		}

		public virtual void RemoveListener()
		{
			PlatformDispose?.Invoke();
		}
	}

	/// <summary>
	/// Represents a strongly typed child listener for Firebase Realtime Database.
	/// </summary>
	/// <typeparam name="T">The type of data to listen for.</typeparam>
	public class FirebaseChildListener<T> : FirebaseChildListener where T : class
	{
		/// <summary>
		/// Gets the Firebase query associated with the listener.
		/// </summary>
		public FirebaseQuery Query { get; }

		/// <summary>
		/// Gets the handler for Firebase child events.
		/// </summary>
		IFirebaseChildHandler<T> Handler { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="FirebaseChildListener{T}"/> class with a handler.
		/// </summary>
		/// <param name="handler">The handler for Firebase child events.</param>
		internal FirebaseChildListener(IFirebaseChildHandler<T> handler)
		{
			Handler = handler;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FirebaseChildListener{T}"/> class with a query and handler.
		/// </summary>
		/// <param name="query">The Firebase query associated with the listener.</param>
		/// <param name="handler">The handler for Firebase child events.</param>
		internal FirebaseChildListener(FirebaseQuery query, IFirebaseChildHandler<T> handler) : this(handler)
		{
			Query = query;
		}

		/// <summary>
		/// Invokes the event-related actions in the handler, if set.
		/// </summary>
		/// <param name="eventType">The Firebase child event type.</param>
		/// <param name="data">The data for the Firebase child event.</param>
		/// <param name="previousChildKey">The key of the previous child.</param>
		internal void InvokeEvent(FirebaseChildEvents eventType, T data, string previousChildKey)
		{
			Handler?.OnEvent(eventType, data, previousChildKey);
		}

		/// <summary>
		/// Invokes the error-related actions in the handler, if set.
		/// </summary>
		/// <param name="error">The Firebase child error.</param>
		internal void InvokeError(Exception error)
		{
			Handler?.OnError(error);
		}
	}
}
