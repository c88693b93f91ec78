/*
 * Fixed base addresses and names for the services the app calls: a service root given in two
 * forms, a calendar root, a storage bucket, the Google Maps root with its key, and the application
 * name used for the local database.
 */
namespace LanvaNix.Services;

public static class BossApiConstants
{
    public const string BaseUrl = "https://boss-service.example";
}
/// <summary>
/// Same root as BossApiConstants, but ending in a slash.
/// </summary>
public static class BossServiceApiConstants
{
    public const string BaseUrl = "https://boss-service.example/";
}

public static class CalendarApiConstants
{
    public const string BaseUrl = "https://calendar.example";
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
    public const string BaseUrl = "https://maps.googleapis.com/";
    public const string GoogleAPIKey = "YOUR_GOOGLE_API_KEY";
}
