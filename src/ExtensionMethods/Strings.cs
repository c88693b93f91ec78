/*
 * Compares strings case-insensitively under the invariant culture; two nulls count as equal.
 */
using System;

namespace LanvaNix.ExtensionMethods;

public static class Strings
{
    public static bool EqualsIgnoreCase(this string str, string compareWith)
    {
        return string.Equals(str, compareWith, StringComparison.InvariantCultureIgnoreCase);
    }
}
