using System;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services.Obtatia.Extensions
{

    public static class ObjectExtensions
    {

        /// <summary>
        /// Reads a cell value as a date: a DateTime is kept, anything else is read as text in the
        /// given format. Null or unreadable text gives null.
        /// </summary>
        public static DateTime? ToNullableDateTime(this object source, string dateTimeFormat)
        {

            if (source == null)
            {
                return null;
            }

            if (source is DateTime)
            {
                return (DateTime)source;
            }

            return Galvelin.Connect.Services.StringExtensions.ToNullableDateTime(source.ToInvariantString(), dateTimeFormat);
        }

    }

}
