/*
 * Converts between ActivityTypeEnum and text in both directions. ToActivityType parses a member
 * name case-insensitively, and ToActivityTypeAsString returns display text from the constants
 * below. The two do not fully round-trip because the parser keeps spaces: "Trade Drug" and
 * "Generic Drug" parse to None, while "TradeDrug" parses to TradeDrug.
 */
using System;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services
{
    public static class ActivityTypeEnumExtensions
    {
        #region Private Members
        private const string CPT_CODE_DESCRIPTION = "CPT";
        private const string HCPCS_CODE_DESCRIPTION = "HCPCS";
        private const string TRADE_DRUG_CODE_DESCRIPTION = "Trade Drug";
        private const string DENTAL_CODE_DESCRIPTION = "Dental";
        private const string SERVICE_CODE_DESCRIPTION = "Service";
        private const string DRG_CODE_DESCRIPTION = "DRG";
        private const string GENERIC_DRUG_CODE_DESCRIPTION = "Generic Drug";
        #endregion

        #region Public Members
        public static ActivityTypeEnum ToActivityType(this string s)
        {
            if (s == null)
            {
                return ActivityTypeEnum.None;
            }
            ActivityTypeEnum result;
            if (!Enum.TryParse(s, true, out result))
            {
                return ActivityTypeEnum.None;
            }
            // Enum.TryParse also accepts numeric text, so "42" yields a value cast from 42 even
            // when no member has it. IsDefined turns that value into None.
            if (!Enum.IsDefined(typeof(ActivityTypeEnum), result))
            {
                return ActivityTypeEnum.None;
            }
            return result;
        }

        public static string ToActivityTypeAsString(this ActivityTypeEnum activityType)
        {
            switch (activityType)
            {
                case ActivityTypeEnum.CPT:
                    return CPT_CODE_DESCRIPTION;
                case ActivityTypeEnum.HCPCS:
                    return HCPCS_CODE_DESCRIPTION;
                case ActivityTypeEnum.TradeDrug:
                    return TRADE_DRUG_CODE_DESCRIPTION;
                case ActivityTypeEnum.Dental:
                    return DENTAL_CODE_DESCRIPTION;
                case ActivityTypeEnum.Service:
                    return SERVICE_CODE_DESCRIPTION;
                case ActivityTypeEnum.DRG:
                    return DRG_CODE_DESCRIPTION;
                case ActivityTypeEnum.GenericDrug:
                    return GENERIC_DRUG_CODE_DESCRIPTION;
            }
            // None and any value without a case here give null.
            return null;
        }
        #endregion
    }
}
