/*
 * Declares the service that turns incoming link strings into AppLink values and reports the
 * outcome through the AppLinkOpened and AppLinkError events. A host can turn linking off with
 * AppLinkingEnabled or veto a link through the ShouldOpenAppLink callback. It can also postpone
 * links with the three deferral methods, which all take a string event id. That id is the only
 * value tying DeferAppLinkUntil to a later HandleDeferredAppLinks or CancelDeferredAppLinks, so
 * callers must pass the same string to each.
 */
using System;
using LanvaNix.Services.AppLinks.Models;

namespace LanvaNix.Services.AppLinks.Interfaces
{
    /// <summary>
    /// Signature of the ShouldOpenAppLink callback: it receives the already parsed link and returns
    /// a bool deciding whether that link may be opened.
    /// </summary>
    public delegate bool ShouldOpenAppLink(AppLink appLink);

    public interface IAppLinkService
    {
        /// <summary>
        /// Enable/disable app linking. If disabled, the service will not try to parse 
        /// or open any links when calling <see cref="TryOpenAppLink(string, out AppLink)"/>
        /// </summary>
        bool AppLinkingEnabled { get; set; }

        /// <summary>
        /// Register a callback to decide whether an app link should be opened. Use this
        /// to cancel/defer app links, e.g. for chat push notifications when the app is in the foreground.
        /// </summary>
        ShouldOpenAppLink ShouldOpenAppLink { get; set; }

        /// <summary>
        /// Event invoked when an app link is received
        /// </summary>
        event EventHandler<AppLink> AppLinkOpened;

        /// <summary>
        /// Event invoked when an error occurs while listening for or parsing an app link
        /// </summary>
        event EventHandler<Exception> AppLinkError;

        /// <summary>
        /// Try to parse and open an app link.
        /// </summary>
        /// <param name="uri">The app link URI</param>
        /// <param name="appLink">The resulting <see cref="AppLink"/> or null if it couldn't be parsed</param>
        /// <returns>true if the URI was successfully parsed, otherwise false</returns>
        bool TryOpenAppLink(string uri, out AppLink appLink);

        /// <summary>
        /// See <see cref="DeferAppLinkUntil(AppLink, string)"/> for more info
        /// </summary>
        /// <param name="appLink"></param>
        /// <param name="eventId"></param>
        void DeferAppLinkUntil(AppLink appLink, string eventId);

        /// <summary>
        /// See <see cref="HandleDeferredAppLinks(string)"/> for more info
        /// </summary>
        /// <param name="eventId"></param>
        void HandleDeferredAppLinks(string eventId);

        /// <summary>
        ///  See <see cref="CancelDeferredAppLinks(string)"/> for more info
        /// </summary>
        /// <param name="eventId"></param>
        void CancelDeferredAppLinks(string eventId);
    }
}
