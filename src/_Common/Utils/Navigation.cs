using System.Collections.Generic;
using AsyncAwaitBestPractices;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using LanvaNix.ExtensionMethods;
using LanvaNix.Library.Maui;
using LanvaNix.Common;

namespace LanvaNix._Common.Utils;

/// <summary>
///     Helper class used for navigation. It makes use of NavigationManager
/// </summary>
public static class Navigation
{
    public const string BackwardsNavigationString = "..";
    public const string DoubleBackwardsNavigationString = "../../";

    /// <summary>
    ///     Navigate to specified route
    /// </summary>
    /// <param name="route">route path</param>
    /// <param name="queryProperties">Dictionary used to pass values</param>
    /// <param name="concatRoute">If this value is true it concats route with current location, place false if you dont want this to happen</param>
    public static void NavigateTo(string route, Dictionary<string, object> queryProperties = null, bool concatRoute = true, bool animate = true, bool shouldDisplayModal = false)
    {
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
        NavigationManager.Instance.GoTo(route, queryProperties);
    }

    /// <summary>
    ///     Navigates back to last page navigated
    /// </summary>
    /// <param name="parameters">Dictionary to pass values</param>
    /// <param name="relativeRoute">".." is normal for backwards navigation.</param>
    public static void NavigateBack(Dictionary<string, object> parameters = null, string relativeRoute = "..")
    {
        NavigationManager.Instance.GoTo(relativeRoute, parameters);
    }

    /// <summary>
    ///     Removes the navigation back stack.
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
