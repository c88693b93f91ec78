/*
 * Lets the user subscribe to a calendar feed, either for one team or, when no team was passed in,
 * for all of the user's favorite teams. Shell navigation fills Team from the "TSTeam" query
 * parameter. Load must then run to set isTeamCalendar and the title, and SubscribeToCalendarAsync
 * relies on that flag. The subscribe command joins a server root to a team or user query string.
 * Depending on the chosen calendar name, it then opens that address, opens it inside a web
 * calendar link, or copies it to the clipboard.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Model;
using LanvaNix._Common;
using LanvaNix._Common.Utils;

namespace LanvaNix.Features;

[QueryProperty(nameof(Team), nameof(TSTeam))]
public partial class CalendarSubscriptionViewModel : BaseViewModel
{
    public TSTeam Team { get; set; }
    public string Uuid { get; set; }

    #region Bindable Properties

    [ObservableProperty]
    string title;

    [ObservableProperty]
    string deviceCalendarType;

    #endregion

    #region Commands

    [RelayCommand]
    protected virtual void NavigateBack() =>
        Navigation.NavigateBack();

    #endregion

    #region Services

    protected AuthenticationService authService => Locator.GetService<AuthenticationService>();

    #endregion

    protected bool isTeamCalendar;

    protected Persona userPersona;

    public virtual void Load()
    {
        // Team stays null when the navigation carried no team parameter, which selects the
        // all-favorites mode.
        isTeamCalendar = Team is not null;

        Title = isTeamCalendar
            ? string.Format(AppResources.SubscribeToTeamsCalendar, Team.Name)
            : AppResources.SubscribeToAllYourFavoriteTeams;

        DeviceCalendarType = AppResources.DeviceCalendar;
        DeviceCalendarType = AppResources.AppleCalendar;
    }

    #region Command Actions

    [RelayCommand]
    protected virtual async Task SubscribeToCalendarAsync(string selectedCalendar)
    {
        string baseUrl = ServerRoot.For("webcal://ical.teamcalendar.example/v3/calendar/ical", "ical");
        var queryString = "?team_ids=" + Team?.Id;

        if (!isTeamCalendar)
        {
            // The persona is fetched at most once and reused on later taps for as long as its user
            // is set.
            if (userPersona?.User == null)
            {
                userPersona = await authService.GetUserSelfPersonaAsync();
            }

            // This replaces the team query, so an all-teams feed is keyed by the user's uuid; it
            // ends as "?uuid=" if no user came back.
            queryString = "?uuid=" + userPersona?.User?.Uuid;
        }

        var url = baseUrl + queryString;

        switch (selectedCalendar)
        {
            case "Apple Calendar":
                await Launcher.OpenAsync(url);
                break;
            case "Device Calendar":
                // Uses the https form of the feed address instead of webcal, with the same query
                // string.
                var newUrl = ServerRoot.For("https://ical.teamcalendar.example/v3/calendar/ical", "ical") + queryString;
                await Launcher.OpenAsync(newUrl);
                break;
            case "Google Calendar":
                var googleCalUrl = "https://calendar.google.com/calendar/u/0/r?cid=";
                // The whole feed address, including its own query string, becomes the cid value of
                // the web calendar link.
                url = googleCalUrl + url;
                await Launcher.Default.OpenAsync(url);
                break;

            case "Other Calendar":
                await Clipboard.SetTextAsync(url);
                await Toast.Make(AppResources.CopiedToClipboard).Show();
                break;
            default:
                await Clipboard.SetTextAsync(url);
                await Toast.Make(AppResources.CopiedToClipboard).Show();
                break;
        }
    }

    #endregion
}
