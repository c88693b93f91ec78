/*
 * Checks strings with Regex.IsMatch against fixed patterns: e-mail and phone shape, password
 * strength, and media type by file extension. Each check stands alone, and passing null throws
 * ArgumentNullException from Regex.
 */
using System.Text.RegularExpressions;

namespace LanvaNix.ExtensionMethods;

public static class ValidationExtensions
{
    public static bool IsValidEmailAddress(this string emailAddress)
    {
        string emailPattern = @"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,}$";

        return Regex.IsMatch(emailAddress, emailPattern);
    }

    /// <summary>
    /// The pattern allows an optional +1 or 1 prefix and single separators. The conditional
    /// (?(2)\)) requires a closing parenthesis only when an opening one matched, so "(555)
    /// 123-4567" passes and "(555 123-4567" fails.
    /// </summary>
    public static bool IsPhoneNumber(this string phoneNumber)
    {
        string phoneNumberPattern =
            @"^(\+1|1)?[-.\s]?(\()?(\d{3})(?(2)\))[-.\s]?(\d{3})[-.\s]?(\d{4})$";

        return Regex.IsMatch(phoneNumber, phoneNumberPattern);
    }

    /// <summary>
    /// The pattern holds only lookaheads, so the password needs an uppercase letter, a lowercase
    /// letter, a digit or listed symbol, and at least eight characters. For example, "Abcdefg1"
    /// passes.
    /// </summary>
    public static bool IsPasswordValid(this string password)
    {
        // Define the regex pattern
        string patternNew = "^(?=.*[A-Z])(?=.*[a-z])(?=.*[\\d!@#$%^&*()_+{}\\[\\]:;<>,.?~`\\-])(?=.{8,})";

        // Check if the password meets the regex pattern
        bool isValidNew = Regex.IsMatch(password, patternNew);

        return isValidNew;
    }

    /// <summary>
    /// The match is case-insensitive and anchored to the end, so "clip.MP4" passes; mpe?g covers
    /// mpg and mpeg.
    /// </summary>
    public static bool IsVideoFile(this string fileName)
    {
        string videoFilePattern = @"\.(mp4|mov|avi|wmv|flv|webm|mkv|3gp|ogv|mpe?g|ogg|hevc?)$";

        return Regex.IsMatch(fileName, videoFilePattern, RegexOptions.IgnoreCase);
    }

    public static bool IsImageFile(this string fileName)
    {
        // A .gif name matches here as well as in IsGifFile.
        string imageFilePattern = @"\.(jpg|jpeg|png|bmp|gif|tif|tiff|webp)$";

        return Regex.IsMatch(fileName, imageFilePattern, RegexOptions.IgnoreCase);
    }

    public static bool IsGifFile(this string fileName)
    {
        string imageFilePattern = @"\.gif$";

        return Regex.IsMatch(fileName, imageFilePattern, RegexOptions.IgnoreCase);
    }
}
