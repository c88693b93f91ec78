/*
 * Builds one-line address strings from a VenueAddress and normalizes them. Each builder drops
 * blank parts, joins the rest with commas and passes the result through CleanAddress, which
 * collapses whitespace and removes empty comma-separated segments. A null address yields an empty
 * string.
 */
using LanvaNix.Services.Models;
using System.Text.RegularExpressions;

namespace LanvaNix.ExtensionMethods;

public static class Address
{
    public static string ShortAddress(this VenueAddress value)
    {
        if (value == null)
        {
            return string.Empty;
        }

        // City, State and PostalCode form one inner group. Blank parts are filtered out before
        // each join, so a missing State leaves no doubled comma.
        var cityStatePostalCode = string.Join(", ", new[] { value.City, value.State, value.PostalCode }
                                .Where(part => !string.IsNullOrWhiteSpace(part)));

        var fullAddress = string.Join(", ", new[] { value.Address1, cityStatePostalCode, value.Country }
                                          .Where(part => !string.IsNullOrWhiteSpace(part)));

        return CleanAddress(fullAddress);
    }

    public static string GetLocationWithoutStreet(this VenueAddress value)
    {
        if (value == null)
        {
            return string.Empty;
        }

        var cityState = string.Join(", ", new[] { value.City, value.State }.Where(part => !string.IsNullOrWhiteSpace(part)));
        // Postal code and country are joined with a space rather than a comma, giving "City, State
        // Postal Country".
        var zipCountry = string.Join(" ", new[] { value.PostalCode, value.Country }
                                        .Where(part => !string.IsNullOrWhiteSpace(part)));

        var result = string.Join(", ", new[] { cityState, zipCountry }
                                 .Where(part => !string.IsNullOrWhiteSpace(part)));

        return CleanAddress(result);
    }

    public static string CleanAddress(this string address)
    {
        if (string.IsNullOrWhiteSpace(address))
        {
            return string.Empty;
        }

        address = address.Trim();
        address = Regex.Replace(address, @"\s+", " ");

        // Splitting on commas and trimming stray commas from each part removes empty segments, so
        // " x ,, y " becomes "x, y".
        var cleanedParts = address.Split(',')
                                  .Select(part => part.Trim(' ', ','))
                                  .Where(part => !string.IsNullOrWhiteSpace(part));

        address = string.Join(", ", cleanedParts);

        return address;
    }
}
