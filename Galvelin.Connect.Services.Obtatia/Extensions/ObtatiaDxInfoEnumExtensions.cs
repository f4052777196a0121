/*
 * Converts text to and from two diagnosis-info enums. Type parsing strips spaces, ignores case and
 * falls back to Empty. Code parsing first checks a fixed set of short codes and only then tries
 * member names, with the same fallback. The AsString methods go the other way, giving "POA" for
 * the type and the short codes for the code, and null for any member without a mapping.
 */
using System;
using Galvelin.Connect.Obtatia;

namespace Galvelin.Connect.Services.Obtatia.Extensions
{

    public static class ObtatiaDxInfoEnumExtensions
    {

        #region ObtatiaDxInfoTypeEnum

        public static ObtatiaDxInfoTypeEnum ToObtatiaDxInfoType(this string s)
        {

            if (s == null)
            {
                return ObtatiaDxInfoTypeEnum.Empty;
            }

            // Spaces are stripped before parsing, so " poa " and "POA" resolve alike.
            s = s.Replace(" ", "");

            ObtatiaDxInfoTypeEnum type;

            if (!Enum.TryParse(s, true, out type))
            {
                return ObtatiaDxInfoTypeEnum.Empty;
            }

            // A numeric string can parse to a value that no member has, and this check turns that
            // case into Empty.
            if (!Enum.IsDefined(typeof(ObtatiaDxInfoTypeEnum), type))
            {
                return ObtatiaDxInfoTypeEnum.Empty;
            }

            return type;
        }

        public static string ToObtatiaDxInfoTypeAsString(this ObtatiaDxInfoTypeEnum dxInfoType)
        {

            switch (dxInfoType)
            {
                case ObtatiaDxInfoTypeEnum.POA:
                    return "POA";

                default:
                    return null;
            }
        }

        #endregion


        #region ObtatiaDxInfoCodeEnum

        public static ObtatiaDxInfoCodeEnum ToObtatiaDxInfoCode(this string s)
        {

            if (s == null)
            {
                return ObtatiaDxInfoCodeEnum.Empty;
            }

            s = s.Replace(" ", "");

            ObtatiaDxInfoCodeEnum type;

            // Short codes are matched before name parsing, so "Y" maps to Yes and "1" maps to
            // Unreported rather than to the member with numeric value 1.
            switch (s.ToUpper())
            {
                case "Y":
                    return ObtatiaDxInfoCodeEnum.Yes;

                case "N":
                    return ObtatiaDxInfoCodeEnum.No;

                case "U":
                    return ObtatiaDxInfoCodeEnum.Unknown;

                case "W":
                    return ObtatiaDxInfoCodeEnum.ClinicallyUndetermined;

                case "1":
                    return ObtatiaDxInfoCodeEnum.Unreported;

                case "OP":
                    return ObtatiaDxInfoCodeEnum.OnsetPresent;
            }

            // Input that is not a short code falls through to name parsing, so
            // "ClinicallyUndetermined" and "clinically undetermined" both resolve.
            if (!Enum.TryParse(s, true, out type))
            {
                return ObtatiaDxInfoCodeEnum.Empty;
            }

            // Rejects numeric strings whose parsed value names no member, returning Empty instead.
            if (!Enum.IsDefined(typeof(ObtatiaDxInfoCodeEnum), type))
            {
                return ObtatiaDxInfoCodeEnum.Empty;
            }

            return type;
        }

        /// <summary>
        /// Inverse of ToObtatiaDxInfoCode for the short codes; round-tripping "op" gives "OP".
        /// </summary>
        public static string ToObtatiaDxInfoCodeAsString(this ObtatiaDxInfoCodeEnum dxInfoType)
        {

            // Empty and any member without a short code return null.
            switch (dxInfoType)
            {
                case ObtatiaDxInfoCodeEnum.Yes:
                    return "Y";

                case ObtatiaDxInfoCodeEnum.No:
                    return "N";

                case ObtatiaDxInfoCodeEnum.Unknown:
                    return "U";

                case ObtatiaDxInfoCodeEnum.Unreported:
                    return "1";

                case ObtatiaDxInfoCodeEnum.ClinicallyUndetermined:
                    return "W";

                case ObtatiaDxInfoCodeEnum.OnsetPresent:
                    return "OP";

                default:
                    return null;
            }
        }

        #endregion

    }

}
