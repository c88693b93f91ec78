/*
 * Picks the first destination after the router page appears. When the user is authenticated, it
 * refreshes permissions and loads the login-dependent app configuration before going to the main
 * page. Otherwise it goes to the login page.
 */
using LanvaNix._Common.Utils;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;

namespace LanvaNix.Features
{
    public class RouterViewModel : LanvaNix._Common.BaseViewModel
    {
        protected AuthenticationService authenticationService;
        protected AppConfigsService appConfigsService;
        protected Services.AppLinks.Interfaces.IAppLinkService appLinkService;

        public RouterViewModel(AuthenticationService authenticationService, AppConfigsService appConfigsService, Services.AppLinks.Interfaces.IAppLinkService appLinkService)
        {
            this.authenticationService = authenticationService;
            this.appConfigsService = appConfigsService;
            this.appLinkService = appLinkService;
        }

        public virtual void ReLoad()
        {
            // ReLoad returns void and hands ReloadAsync to the base class's
            // ExecuteTaskWithLoading, so callers cannot await the navigation.
            ExecuteTaskWithLoading(ReloadAsync);
        }

        protected virtual async Task ReloadAsync()
        {
            var isAuthenticated = await authenticationService.IsAuthenticatedAsync();
            if (isAuthenticated)
            {
                // Both loads run concurrently and navigation waits for both. If either one throws,
                // awaiting WhenAll rethrows and the main page is not opened.
                await Task.WhenAll(
                    authenticationService.RefreshUserPermissionAsync(),
                    appConfigsService.LoadAppConfigWithUserLoginAsync()
                );
                Navigation.NavigateTo(Common.Routes.Instance.MainPageRoute, null, true);
            }
            else
            {
                Navigation.NavigateTo(Common.Routes.Instance.LoginPageRoute, null, true);
            }
        }
    }
}
