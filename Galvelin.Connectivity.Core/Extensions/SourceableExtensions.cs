using System;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Connect.Services;

namespace Galvelin.Connectivity.Core.Extensions
{
    /// <summary>
    /// Provides general extensions.
    /// </summary>
    public static class SourceableExtensions
    {
        /// <summary>
        /// This method returns the string representation of a source after removing any dashes 
        /// and clearing the string.
        /// </summary>
        /// <param name="source">Source</param>
        /// <returns>The source string representation after removing dashes.</returns>
        internal static string ToStringWithoutDashes(this Sourceable<string, string> source)
        {
            // A null source value gives null, because the null-conditional skips both Replace and
            // Clear.
            return source.Value?
                .Replace("-", "")
                .Clear();
        }
    }
}
