using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.Features.WebView;
using LanvaNix.Resources.Strings;
using LanvaNix.Services.Authentication;

namespace LanvaNix.Features.Settings;

public partial class SettingsViewModel : BaseViewModel
{
    [ObservableProperty]
    ObservableCollection<ViewItem> items;

    protected AuthenticationService AuthenticationService { get; }

    public SettingsViewModel(AuthenticationService authenticationService)
    {
        AuthenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));
    }

    protected override Task LoadPageAsync(PageLoadArgs loadArgs)
    {
        var settingItems = new List<ViewItem>
        {
            new HeaderCellModel { PrimaryText = AppResources.General },
            GetNavigationItem(AppResources.TeamNotification, Routes.Instance.SettingsTeamNotifications),
            new GenericRadioButtonViewItem
            {
                Title = AppResources.DarkTheme,
                Active = AppThemeUtil.GetCachedAppTheme() == AppTheme.Dark,
                ValueChangedAction = AppThemeUtil.ToggleAppThemeTest
            },
#if DEBUG
            GetNavigationItem(AppResources.DeveloperMode, Routes.Instance.DeveloperMode),
#endif
            new HeaderCellModel { PrimaryText = AppResources.Resources },
            GetWebLinkItem(AppResources.HelpCenter, WebLinkType.HelpCenter),
            GetWebLinkItem(AppResources.ReportAProblem, WebLinkType.ReportProblem),
            new HeaderCellModel { PrimaryText = AppResources.LegalInformation },
            GetWebLinkItem(AppResources.TermsOfUse, WebLinkType.TermsOfUse),
            GetWebLinkItem(AppResources.PrivacyPolicy, WebLinkType.PrivacyPolicy),
            GetWebLinkItem(AppResources.AdChoices, WebLinkType.AdChoices),
            GetWebLinkItem(AppResources.YourPrivacyChoices, WebLinkType.YourPrivacyChoices),
            GetWebLinkItem(AppResources.CANotice, WebLinkType.CANotice),
            GetWebLinkItem(AppResources.RequestAccountDeletion, WebLinkType.RequestAccountDeletion),
            new HeaderCellModel(),
            new GenericSimpleViewItem
            {
                Title = AppResources.LogOut,
                TextColor = Colors.Red,
                ShowSeparator = false,
                Action = _ => LogOut()
            }
        };

        MainThread.BeginInvokeOnMainThread(() => Items = new ObservableCollection<ViewItem>(settingItems));

        return Task.CompletedTask;
    }

    protected virtual ViewItem GetNavigationItem(string title, string route)
    {
        return new GenericSimpleViewItem
        {
            Title = title,
            ShowIndicator = true,
            Action = _ => Navigation.NavigateTo(route)
        };
    }

    protected virtual ViewItem GetWebLinkItem(string title, WebLinkType linkType)
    {
        return new GenericSimpleViewItem
        {
            Title = title,
            ShowIndicator = true,
            Action = _ => OpenWebLink(title, linkType)
        };
    }

    protected virtual void OpenWebLink(string title, WebLinkType linkType)
    {
        var webViewItem = new WebViewItem
        {
            Title = title,
            Url = GetWebLinkUrl(linkType)
        };

        Navigation.NavigateTo(Routes.Instance.Webview, new Dictionary<string, object> { { "WebViewItem", webViewItem } });
    }

    protected virtual string GetWebLinkUrl(WebLinkType linkType) => linkType switch
    {
        WebLinkType.HelpCenter => AppResources.LoginNeedHelpUrl,
        WebLinkType.ReportProblem => Services.AppLinks.Impl.AppLinkService.ReportProblemUrl,
        WebLinkType.AdChoices => "https://example.org/legal/ad-choices",
        WebLinkType.TermsOfUse => AppResources.TermsofUseUrl,
        WebLinkType.PrivacyPolicy => "https://example.org/legal/privacy-policy",
        WebLinkType.YourPrivacyChoices => "https://example.org/legal/your-privacy-choices",
        WebLinkType.CANotice => "https://example.org/legal/ca-notice",
        WebLinkType.RequestAccountDeletion => "https://example.org/account/request-deletion",
        _ => AppResources.LoginNeedHelpUrl
    };

    protected virtual void LogOut()
    {
        Task.Run(async () =>
        {
            var confirmed = await Alerts.DisplayActionAlertAsync(AppResources.LogOut, AppResources.AreYouSureYouWouldlikeToLogout, AppResources.LogOut);

            if (confirmed)
            {
                ExecuteTaskWithLoading(async () =>
                {
                    await AuthenticationService.LogOutAsync();

                    Navigation.NavigateTo(Routes.Instance.LoginPageRoute);
                });
            }
        });
    }
}
