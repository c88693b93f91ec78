/*
 * String helpers for display text: capitalizing, initials, comma lists and reordering a date
 * pattern. What blank input returns depends on the method: the input itself, null, or an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace LanvaNix.ExtensionMethods;

public static class StringExtensions
{
    public static string CapitalizeFirstLetter(this string str)
    {
        if (!string.IsNullOrWhiteSpace(str))
        {
            // Only the first character changes and the rest stays as is, so "mcDonald" becomes
            // "McDonald". ToUpper uses the current culture.
            if (str.Length > 1)
            {
                return string.Concat(str[0].ToString().ToUpper(), str.AsSpan(1));
            }
            return str.ToUpper();
        }
        return str;
    }



    public static string GetInitials(this string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return null;
        }

        //Remove special characters
        var cleanName = Regex.Replace(name, @"[^\w\s]", string.Empty);
        // Only spaces split words. Tabs and newlines survive the cleanup, because [^\w\s] keeps
        // them, and they stay inside words.
        var words = cleanName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return null;
        }
        if (words.Length == 1)
        {
            // A single word gives its first two letters: "Madonna" gives "MA" and "A" gives "A".
            return words[0].Substring(0, Math.Min(2, words[0].Length)).ToUpper();
        }
        // Only the first two words count: "Mary Ann Lee" gives "MA", and "Jean-Luc Picard" loses
        // its hyphen and gives "JP".
        StringBuilder initials = new StringBuilder();
        initials.Append(words[0][0]); // First letter of the first word
        initials.Append(words[1][0]); // First letter of the second word
        return initials.ToString().ToUpper();
    }

    public static string SequentialCommas(this List<string> strings)
    {
        if (strings.Count > 0)
        {
            return string.Join(", ", strings);
        }

        return string.Empty;
    }

    public static string GetWordInitials(this string input)
    {
        if (string.IsNullOrWhiteSpace(input))
        {
            return string.Empty;
        }

        // Takes the first word character after each word boundary, so apostrophes and digits start
        // new words: "don't stop 42" gives "DTS4".
        MatchCollection matches = Regex.Matches(input, @"\b(\w)");
        string initials = string.Join(string.Empty, matches.Select(m => m.Value.ToUpper()));
        return initials;
    }

    public static string RearrangeStringDate(this string input)
    {
        if (string.IsNullOrWhiteSpace(input))
        {
            return string.Empty;
        }

        // Finds the first four-two-two digit group anywhere and returns only that group,
        // reordered, dropping surrounding text without checking that the values form a real date.
        // For example, "x1234-56-78y" gives "56-78-1234".
        Match match = Regex.Match(input, @"(\d{4})-(\d{2})-(\d{2})");
        if (match.Success)
        {
            string month = match.Groups[2].Value;
            string day = match.Groups[3].Value;
            string year = match.Groups[1].Value;
            return $"{month}-{day}-{year}";
        }
        // Input without the pattern is returned unchanged.
        return input;
    }
}
