/*
 * Turns breastfeeding-status text into BreastfeedingStatusEnum by a case-insensitive name or
 * number parse, falling back to Unknown for null, unparseable or undefined input.
 */
using Galvelin.Connect.Dto;
using System;

namespace Galvelin.Connect.Services.Extensions
{
    [Obsolete("BreastfeedingStatusEnumExtensions is obsolete and not used anymore.")]
    public static class BreastfeedingStatusEnumExtensions
    {
        [Obsolete("BreastfeedingStatusEnumExtensions is obsolete and not used anymore.")]
        public static BreastfeedingStatusEnum ToBreastfeedingStatus(this string s)
        {
            if (s == null)
            {
                return BreastfeedingStatusEnum.Unknown;
            }

            BreastfeedingStatusEnum breastfeedingStatusEnum;

            if (!Enum.TryParse(s, true, out breastfeedingStatusEnum))
            {
                return BreastfeedingStatusEnum.Unknown;
            }

            // TryParse also accepts numeric strings, so "42" parses to a value with no named
            // member; this check sends such values to Unknown.
            if (!Enum.IsDefined(typeof(BreastfeedingStatusEnum), breastfeedingStatusEnum))
            {
                return BreastfeedingStatusEnum.Unknown;
            }

            return breastfeedingStatusEnum;
        }
    }
}
