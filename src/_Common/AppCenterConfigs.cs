/*
 * Exposes a fixed AppCenter key string, and InitializeAppCenter has an empty body.
 */
namespace LanvaNix._Common
{
    public class AppCenterConfigs
    {
        public static string AppCenterSecretKey => "YOUR_APPCENTER_SECRET";

        public static void InitializeAppCenter()
        {
        }
    }
}
