/*
 * Adds an IsNotNull check callable as an extension on any reference.
 */
namespace LanvaNix.ExtensionMethods;

public static class ObjectExtensions
{
    public static bool IsNotNull<T>(this T value) where T : class
    {
        return value is not null;
    }
}
