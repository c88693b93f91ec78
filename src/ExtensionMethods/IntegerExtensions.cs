/*
 * Builds English ordinal strings such as 1st, 22nd and 13th from integers.
 */
namespace LanvaNix.ExtensionMethods;

public static class IntegerExtensions
{
    public static string GetOrdinalNumber(this int number)
    {
        string[] suffixes = { "st", "nd", "rd" };

        int lastDigit = number % 10;
        int penultimateDigit = (number % 100) / 10;

        string suffix = "th";
        // The tens check keeps "th" for 11, 12 and 13, while 21 gives 21st and 102 gives 102nd.
        // Negative numbers have negative remainders, so they always take "th".
        if (penultimateDigit != 1 && lastDigit >= 1 && lastDigit <= 3)
        {
            suffix = suffixes[lastDigit - 1];
        }

        return number.ToString() + suffix;
    }
}
