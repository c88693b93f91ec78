namespace LanvaNix.Services
{
    public static class Locator
    {
        public static TService GetService<TService>() => Current.GetService<TService>();

        public static IServiceProvider Current =>
#if WINDOWS
            MauiWinUIApplication.Current.Services;
#else
            MauiUIApplicationDelegate.Current.Services;
#endif
    }
}
