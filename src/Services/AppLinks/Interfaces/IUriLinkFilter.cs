/*
 * Describes which link schemes the app will intercept and, for each scheme, which host
 * authorities. A caller first gets the scheme set and then asks GetSupportedAuthorities with each
 * scheme. Returning sets means a repeated scheme or authority counts only once.
 */
using System.Collections.Generic;

namespace LanvaNix.Services.AppLinks.Interfaces
{
    public interface IUriLinkFilter
    {
        /// <summary>
        /// Return a set of schemes that this app supports for intercepting HTTP calls
        /// </summary>
        /// <returns></returns>
        ISet<string> GetSupportedSchemes();

        /// <summary>
        /// Return a set of URI authorities for the given scheme that the app can intercept
        ///
        /// For example, given all of these URIs:
        /// http://www.events.example/
        /// http://olc3.events.example/
        ///
        /// If "http" were passed as the argument, this method could return ["events.example", "olc3.events.example"]
        /// ... but it also could simply return its base domain, "events.example".
        /// </summary>
        /// <param name="scheme"></param>
        /// <returns></returns>
        ISet<string> GetSupportedAuthorities(string scheme);
    }
}
