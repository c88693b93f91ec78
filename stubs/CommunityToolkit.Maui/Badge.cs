// Stands in for CommunityToolkit.Maui's Badge (CommunityToolkit.Maui.ApplicationModel): keeps the app icon's badge count.
namespace CommunityToolkit.Maui.ApplicationModel
{
	public interface IBadge
	{
		void SetCount(uint count);
	}

	public static class Badge
	{
		public static IBadge Default { get; } = new BadgeImplementation();
	}

	sealed class BadgeImplementation : IBadge
	{
		uint count;

		public void SetCount(uint count)
		{
			this.count = count;
			Console.WriteLine($"[badge] {count}");
		}
	}
}
