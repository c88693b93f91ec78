// Stands in for Google.MobileAds (the iOS Mobile Ads binding: MobileAds, InitializationStatus): Start reports at once that it is ready; no ads are served.
namespace Google.MobileAds
{
	public class InitializationStatus
	{
	}

	public class MobileAds
	{
		public static MobileAds SharedInstance { get; } = new MobileAds();

		public void Start(Action<InitializationStatus> completionHandler)
		{
			completionHandler?.Invoke(new InitializationStatus());
		}
	}
}
