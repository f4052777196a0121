/*
 * Adds an extension on any object that returns its ToString text, or null when the object is null.
 */
namespace Galvelin.Connect.Obtatia.Extensions
{
    public static class StringExtensions
    {
        public static string ToNullSafeString(this object sourceObject)
        {
            return sourceObject?.ToString();
        }
    }
}
