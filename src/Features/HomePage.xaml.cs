/*
 * Shows the home screen and binds it to a view model whose commands move through Shell routes,
 * toggle the UI language, copy push tokens to the clipboard and log out. The page gets its view
 * model through the constructor and sets it as the binding context. Services are fetched from the
 * locator each time a service property is read. When the authentication service raises its logout
 * success event, the app is sent back to the router route.
 */
using System.Globalization;
using CommunityToolkit.Mvvm.Input;
using LanvaNix._Common;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Firebase;
using LanvaNix.Services.Notifications;

namespace LanvaNix.Features;

public partial class HomePage : ContentPage
{
	public HomePage(HomeViewModel vm)
	{
		InitializeComponent();

		BindingContext = vm;

	}

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Each time the page appears, it shows the Shell navigation bar and hides the tab bar.
        Shell.SetNavBarIsVisible(this, true);
        Shell.SetTabBarIsVisible(this, false);
    }
}

public partial class HomeViewModel : BaseViewModel
{
    #region Properties (3) 

    protected AuthenticationService Auth => Locator.GetService<AuthenticationService>();

    protected IFirebaseAnalytics FirebaseAnalytics => Locator.GetService<IFirebaseAnalytics>();

    protected IPushTokenService PushTokenService => Locator.GetService<IPushTokenService>();

    #endregion Properties 

    #region Constructors (1) 

    public HomeViewModel() : base()
    {
        // The constructor subscribes to the logout success event, so any logout that raises this
        // event triggers the navigation in the handler below.
        Auth.LogOutSuccess += Auth_LogOutSuccess;
    }

    #endregion Constructors 

    #region Methods (7) 

    // Private Methods (7) 

    [RelayCommand]
    async Task GoToBlazorMainPageAsync() => await MainThread.InvokeOnMainThreadAsync(async () => await Shell.Current.GoToAsync(Common.Routes.Instance.BlazorTest));
    [RelayCommand]
    async Task GoToRouterAsync() => await MainThread.InvokeOnMainThreadAsync(async () => await Shell.Current.GoToAsync("///" + Common.Routes.Instance.RouterPageRoute));

    [RelayCommand]
    async Task ShowCollectionViewAsync() => await MainThread.InvokeOnMainThreadAsync(async () => await Shell.Current.GoToAsync("//" + Common.Routes.Instance.CollectionPageTest));

    private void Auth_LogOutSuccess(object? sender, LogOutSuccessEventArgs e)
    {
        // This call is not awaited, so the handler returns before the animated navigation
        // finishes.
        MainThread.InvokeOnMainThreadAsync(async () => await Shell.Current.GoToAsync("///" + Common.Routes.Instance.RouterPageRoute, true));
    }

    [RelayCommand]
    void SwitchCulture()
    {
        // Any Spanish culture, whatever its region, switches to en-US, and every other culture
        // switches to es-ES; for example, fr-FR becomes es-ES.
        var newCulture = Resources.Strings.AppResources.Culture.TwoLetterISOLanguageName.Equals("es", StringComparison.InvariantCultureIgnoreCase) ? new CultureInfo("en-US") : new CultureInfo("es-ES");

        LocalizationResourceManager.Instance.SetCulture(newCulture);
    }

    [RelayCommand]
    async Task ShowAndCopyFirebaseTokenAsync()
    {
        var lastToken = PushTokenService?.LastToken;
        // Each line falls back to "None" when its token is null, empty or whitespace, so the text
        // always has two lines.
        var firebaseToken = string.IsNullOrWhiteSpace(lastToken?.Token) ? "Firebase token: None" : "Firebase Token: " + lastToken.Token;
        var apsToken = string.IsNullOrWhiteSpace(lastToken?.ApnsToken) ? "APNS token: None" : "APNS token: " + lastToken.ApnsToken;

        var tokens = $"{firebaseToken}\n{apsToken}";

        // The same text is copied to the clipboard first and then shown in an alert.
        await Clipboard.SetTextAsync(tokens);

        Alerts.DisplayAlert("Firebase Token", tokens);
    }
    [RelayCommand]
    async Task LogOutAsync() => await Auth.LogOutAsync();

    #endregion Methods 
}
