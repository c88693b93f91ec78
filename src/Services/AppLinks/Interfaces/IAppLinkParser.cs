/*
 * Parses a URI into an AppLink and signals success through the bool return.
 */
using System;
using LanvaNix.Services.AppLinks.Models;

namespace LanvaNix.Services.AppLinks.Interfaces
{
    public interface IAppLinkParser
    {
        bool TryParseUri(Uri uri, out AppLink appLink);
    }
}
