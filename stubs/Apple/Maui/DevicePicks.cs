// Stands in for what the iPhone's user picks in the system's pickers (the photo library and camera, the colour picker):
// a run queues the picks, as it queues alert answers, and each picker takes the next one. None queued: the user cancelled.
using System.Collections.Concurrent;
using UIKit;

namespace Microsoft.Maui.Platform
{
	public static class DevicePicks
	{
		static readonly ConcurrentQueue<string> files = new();
		static readonly ConcurrentQueue<UIColor> colors = new();

		// The file (a path on this machine) that the next photo or video pick or capture returns.
		public static void EnqueueFile(string path) => files.Enqueue(path);

		// The colour that the next colour picker returns.
		public static void EnqueueColor(UIColor color) => colors.Enqueue(color);

		internal static string NextFile() => files.TryDequeue(out var path) ? path : null;

		internal static UIColor NextColor() => colors.TryDequeue(out var color) ? color : null;
	}
}
