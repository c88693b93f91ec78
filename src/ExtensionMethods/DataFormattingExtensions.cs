/*
 * Formats North American phone numbers into a readable pattern. The input comes back unchanged
 * when it is null, fails IsPhoneNumber, or has a digit count other than ten, or eleven with a
 * leading 1.
 */
namespace LanvaNix.ExtensionMethods;
public static class DataFormattingExtensions
{
    public static string FormatPhoneNumber(this string phoneNumber)
    {
        if (phoneNumber != null && phoneNumber.IsPhoneNumber())
        {
            // Punctuation is ignored here, so "555.123.4567" yields ten digits and becomes "(555)
            // 123-4567".
            var digits = new string(phoneNumber.Where(char.IsDigit).ToArray());

            if (digits.Length == 10)
            {
                return $"({digits.Substring(0, 3)}) {digits.Substring(3, 3)}-{digits.Substring(6)}";
            }
            else if (digits.Length == 11 && digits.StartsWith("1"))
            {
                return $"+1 ({digits.Substring(1, 3)}) {digits.Substring(4, 3)}-{digits.Substring(7)}";
            }
        }
        return phoneNumber;
    }
}
