/*
 * Child event kinds as bit flags; Added | Removed combines to 1 + 8 = 9.
 */
using System;
using Firebase;

namespace LanvaNix.Services.Firebase
{
	/// <summary>
	/// Firebase child event flags for children registered event types
	/// </summary>
	[Flags]
	public enum FirebaseChildEvents
	{
		Added = 1,
		Changed = 1 << 1,
		Moved = 1 << 2,
		Removed = 1 << 3
	}
}
