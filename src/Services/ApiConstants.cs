/*
 * Fixed base addresses and names for the services the app calls: a service root given in two
 * forms, a calendar root, a storage bucket, the Google Maps root with its key, and the application
 * name used for the local database.
 */
namespace LanvaNix.Services;

public static class BossApiConstants
{
    public static readonly string BaseUrl = ServerRoot.For("https://boss-service.example", "boss-service");
}
/// <summary>
/// Same root as BossApiConstants, but ending in a slash.
/// </summary>
public static class BossServiceApiConstants
{
    public static readonly string BaseUrl = ServerRoot.For("https://boss-service.example/", "boss-service");
}

public static class CalendarApiConstants
{
    public static readonly string BaseUrl = ServerRoot.For("https://calendar.example", "ical");
}

public static class DatabaseConstants
{
    public const string ApplicationName = "LanvaNix";
}

public static class FirebaseStorageConstants
{
    public const string StorageUrl = "storage-bucket.example";
}

public static class GoogleAPIConstants
{
    public static readonly string BaseUrl = ServerRoot.For("https://maps.googleapis.com/", "google");
    public const string GoogleAPIKey = "YOUR_GOOGLE_API_KEY";
}
