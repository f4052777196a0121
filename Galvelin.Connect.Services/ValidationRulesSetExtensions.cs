/*
 * Converts between ValidationRulesSet and the texts HAAD, OBTATIA and SCH. The constants below
 * serve as switch labels in one direction and as return values in the other.
 */
using System;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services
{
    public static class ValidationRulesSetExtensions
    {
        #region Private Members
        /// <summary>
        /// Changing a constant changes both the accepted input and the produced output.
        /// </summary>
        private const string HAAD = "HAAD";
        private const string OBTATIA  = "OBTATIA";
        private const string SCH  = "SCH";
        #endregion

        #region Public Members
        public static ValidationRulesSet ToValidationRulesSet(this string s)
        {
            if (s == null)
            {
                return ValidationRulesSet.None;
            }
            // After trimming, the match is exact and case-sensitive: " SCH " gives SCH, but "sch"
            // or any other text gives None.
            s = s.Trim();

            if (s != null)
            {
                switch (s)
                {
                    case HAAD:
                        return ValidationRulesSet.HAAD;
                    case OBTATIA:
                        return ValidationRulesSet.OBTATIA;
                    case SCH:
                        return ValidationRulesSet.SCH;
                }
            }
            return ValidationRulesSet.None;
        }

        /// <summary>
        /// The output matches the parser's input text, so HAAD, OBTATIA and SCH round-trip. None gives
        /// null.
        /// </summary>
        public static string ToValidationRulesSetAsString(this ValidationRulesSet validationRulesSet)
        {
            switch (validationRulesSet)
            {
                case ValidationRulesSet.HAAD:
                    return HAAD;
                case ValidationRulesSet.OBTATIA:
                    return OBTATIA;
                case ValidationRulesSet.SCH:
                    return SCH;
            }
            return null;
        }
        #endregion
    }
}
