/*
 * Converts between DohDxInfoTypeEnum and text. Parsing is case-insensitive after spaces are
 * removed, and null, unparsable or undefined input gives None.
 */
using System;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services
{
    public static class DxInfoTypeEnumExtensions
    {
        public static DohDxInfoTypeEnum ToDxInfoType(this string s)
        {
            if (s == null)
            {
                return DohDxInfoTypeEnum.None;
            }
            // Removing spaces lets the display text round-trip: "Year of Onset" becomes
            // "YearofOnset", which matches YearOfOnset when case is ignored.
            s = s.Replace(" ", "");
            DohDxInfoTypeEnum result;
            if (!Enum.TryParse(s, true, out result))
            {
                return DohDxInfoTypeEnum.None;
            }
            if (!Enum.IsDefined(typeof(DohDxInfoTypeEnum), result))
            {
                return DohDxInfoTypeEnum.None;
            }
            return result;
        }

        public static string ToDxInfoTypeAsString(this DohDxInfoTypeEnum dxInfoType)
        {
            switch (dxInfoType)
            {
                case DohDxInfoTypeEnum.POA:
                    return "POA";
                case DohDxInfoTypeEnum.YearOfOnset:
                    return "Year of Onset";
            }
            // None and other values give null.
            return null;
        }
    }
}
