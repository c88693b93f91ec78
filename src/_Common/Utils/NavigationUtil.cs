/*
 * Navigates the Shell by route without waiting. NavigateTo and NavigateBack build the route, hand
 * it to NavigateToAsync on a thread-pool task and return at once. NavigateToAsync then switches to
 * the main thread to call Shell.GoToAsync with animation. Navigation errors are shown as an error
 * alert rather than reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using LanvaNix.Common;
using LanvaNix.ExtensionMethods;

namespace LanvaNix._Common.Utils;

public static class NavigationUtil
{
    public const string BackwardsNavigationString = "..";
    public const string DoubleBackwardsNavigationString = "../../";

    public static void NavigateTo(string route, Dictionary<string, object> parameterDictionary = null, bool concatRoute = true)
    {
        // The five listed routes become absolute, so a route r becomes //r. Any other route is
        // appended directly to the current location string, with no separator added.
        if (concatRoute)
        {
            // Check if we are prefixing
            if (route.EqualsIgnoreCase(Routes.Instance.HomeRoute) ||
                route.EqualsIgnoreCase(Routes.Instance.MainPageRoute) ||
                route.EqualsIgnoreCase(Routes.Instance.RouterPageRoute) ||
                route.EqualsIgnoreCase(Routes.Instance.LoginPageRoute) ||
                route.EqualsIgnoreCase(Routes.Instance.AccountRoute))
            {
                route = "//" + route; // absolute route
            }
            else
            {
                route = Shell.Current.CurrentState.Location.OriginalString + route;// relative route
            }
        }
        // The task is not awaited, so navigation completes after this method has returned.
        Task.Run(() =>
        {
            return NavigateToAsync(route, parameterDictionary);
        });
    }

    public static void NavigateBack(Dictionary<string, object> parameterDictionary = null, string backRoute = "..")
    {
        Task.Run(() =>
        {
            return NavigateToAsync(backRoute, parameterDictionary);
        });
    }

    private async static Task NavigateToAsync(string route, Dictionary<string, object> parameterDictionary = null)
    {
        try
        {
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                if (parameterDictionary is not null)
                {
                    // Use Query with dictionary
                    await Shell.Current.GoToAsync(route, true, parameterDictionary);
                }
                else
                {
                    await Shell.Current.GoToAsync(route, true);
                }
            });
        }
        catch (Exception ex)
        {
            Alerts.DisplayErrorAlert(ex);
        }
    }

    /// <summary>
    /// Removes pages from the top down to index 1, leaving the root page. A stack of 4 pages loses
    /// indices 3, 2 and 1.
    /// </summary>
    public static void RemoveNavigationBackStack()
    {
        var navStackCount = Shell.Current.Navigation.NavigationStack.Count;

        for (var i = navStackCount - 1; i > 0; i--)
        {
            Shell.Current.Navigation.RemovePage(Shell.Current.Navigation.NavigationStack[i]);
        }
    }
}
