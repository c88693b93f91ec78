/*
 * Receives child events for a listened path: OnEvent gets the event kind, typed data and previous
 * sibling key, and OnError gets failures. Passed to IFirebaseDatabase.CreateChildListener.
 */
using System;

namespace LanvaNix.Services.Firebase
{
	public interface IFirebaseChildHandler<T> where T : class
	{
		/// <summary>
		/// Called when a child event is raised for the listened path
		/// </summary>
		/// <param name="eventType"></param>
		/// <param name="data"></param>
		/// <param name="previousChildKey"></param>
		void OnEvent(FirebaseChildEvents eventType, T data, string previousChildKey);

		/// <summary>
		/// Called when listening for child events fails
		/// </summary>
		/// <param name="error"></param>
		void OnError(Exception error);
	}
}
