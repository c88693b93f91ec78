// Stands in for AppTrackingTransparency: nobody answers the tracking prompt here, so tracking stays denied.
namespace AppTrackingTransparency
{
	public enum ATTrackingManagerAuthorizationStatus : ulong
	{
		NotDetermined = 0,
		Restricted,
		Denied,
		Authorized,
	}

	public static class ATTrackingManager
	{
		public static ATTrackingManagerAuthorizationStatus TrackingAuthorizationStatus { get; private set; }

		public static void RequestTrackingAuthorization(Action<ATTrackingManagerAuthorizationStatus> completion)
		{
			TrackingAuthorizationStatus = ATTrackingManagerAuthorizationStatus.Denied;
			completion?.Invoke(TrackingAuthorizationStatus);
		}
	}
}
