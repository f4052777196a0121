/*
 * Converts between EmirateEnum and display names. ToEmirate strips spaces and parses member names
 * case-insensitively, giving None for null, unparsable or undefined input. ToEmirateAsString maps
 * each listed member to one of the description constants.
 */
using System;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services
{
    public static class EmirateEnumExtensions
    {
        #region Private Members
        private const string ABU_DHABI_DESCRIPTION     = "Abu Dhabi";
        private const string DUBAI_DESCRIPTION         = "Dubai";
        private const string SHARJAH_DESCRIPTION       = "Sharjah";
        private const string AJMAN_DESCRIPTION         = "Ajman";
        private const string RAS_AL_KHAIMAH_DESCRIPTION = "Ras Al Khaimah";
        private const string FUJAIRAH_DESCRIPTION      = "Fujairah";
        private const string UMM_AL_QUWAIN_DESCRIPTION = "Umm Al Quwain";
        private const string UNKNOWN_DESCRIPTION = "Unknown";

        #endregion

        #region Public Members
        public static EmirateEnum ToEmirate(this string s)
        {
            if (s == null)
            {
                return EmirateEnum.None;
            }

            // Stripping spaces lets multi-word names parse. For example, "Ras Al Khaimah" becomes
            // "RasAlKhaimah", and "umm al quwain" becomes "ummalquwain", which matches
            // UmmAlQuwain.
            s = s.Replace(" ", "");

            EmirateEnum result;
            if (!Enum.TryParse(s, true, out result))
            {
                return EmirateEnum.None;
            }

            // TryParse accepts numeric text of any value, so this check turns numbers that name no
            // member into None.
            if (!Enum.IsDefined(typeof(EmirateEnum), result))
            {
                return EmirateEnum.None;
            }

            return result;
        }

        public static string ToEmirateAsString(this EmirateEnum emirate)
        {
            switch (emirate)
            {
                case EmirateEnum.AbuDhabi:
                    return ABU_DHABI_DESCRIPTION;
                case EmirateEnum.Dubai:
                    return DUBAI_DESCRIPTION;
                case EmirateEnum.Sharjah:
                    return SHARJAH_DESCRIPTION;
                case EmirateEnum.Ajman:
                    return AJMAN_DESCRIPTION;
                case EmirateEnum.RasAlKhaimah:
                    return RAS_AL_KHAIMAH_DESCRIPTION;
                case EmirateEnum.Fujairah:
                    return FUJAIRAH_DESCRIPTION;
                case EmirateEnum.UmmAlQuwain:
                    return UMM_AL_QUWAIN_DESCRIPTION;
                // None gives "Unknown" rather than null, unlike most converters in this namespace.
                // Null is returned here only for a value that has no listed case.
                case EmirateEnum.None:
                    return UNKNOWN_DESCRIPTION;
            }

            return null;
        }
        #endregion
    }
}
