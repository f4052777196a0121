using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Galvelin.Connect
{
    public static class PostOfficeEnvironmentTypeEnumExtensions
    {
        /// <summary>
        /// The text shown for an environment: its name split into words ("HaadDhpo" gives
        /// "Haad Dhpo", "Saudi_UAT" gives "Saudi UAT"). Distinct for every value.
        /// </summary>
        public static string ToPostOfficeEnvironmentTypeAsString(this PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType)
        {
            return postOfficeEnvironmentType.ToString().AddSpaces();
        }

        /// <summary>
        /// Reads back the text of ToPostOfficeEnvironmentTypeAsString (or the plain name), ignoring
        /// case; unknown text throws ArgumentException.
        /// </summary>
        public static PostOfficeEnvironmentTypeEnum ToPostOfficeEnvironmentType(this string postOfficeEnvironmentType)
        {
            var text = postOfficeEnvironmentType?.Trim();
            foreach (var value in Enum.GetValues(typeof(PostOfficeEnvironmentTypeEnum)).Cast<PostOfficeEnvironmentTypeEnum>())
            {
                if (string.Equals(value.ToPostOfficeEnvironmentTypeAsString(), text, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(value.ToString(), text, StringComparison.OrdinalIgnoreCase))
                {
                    return value;
                }
            }

            throw new ArgumentException(string.Format("Unknown post office environment '{0}'.", postOfficeEnvironmentType), "postOfficeEnvironmentType");
        }

        /// <summary>
        /// Position in the lists shown to users: the order of declaration.
        /// </summary>
        public static int GetOrderIndex(this PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType)
        {
            return (int)postOfficeEnvironmentType;
        }

        /// <summary>
        /// Splits a PascalCase name into words and turns underscores into spaces.
        /// </summary>
        public static string AddSpaces(this string text)
        {
            if (text == null)
            {
                return null;
            }

            return Regex.Replace(text, "(?<=[a-z0-9])(?=[A-Z])", " ").Replace('_', ' ');
        }
    }
}
