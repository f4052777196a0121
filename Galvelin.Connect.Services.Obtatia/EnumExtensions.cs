/*
 * Converts between free text and the OBTATIA enums in both directions, with one static extension
 * class per enum. Each string-to-enum method turns null, unparseable or undefined input into that
 * enum's Undefined member instead of throwing. Most of them strip spaces first, so display text
 * such as "Abu Dhabi" can reach a member name. Each enum-to-string method returns a label through
 * a switch, and null for Undefined or any member it does not list. The two directions are
 * independent, so a label does not always parse back to the member it came from.
 */
using Galvelin.Connect.Obtatia;

namespace Galvelin.Connect.Services.Obtatia
{
    public static class FrequencyTypeEnumExtensions
    {
        public static FrequencyTypeEnum ToFrequencyType(this string s)
        {

            // The null check has to come before Replace, because calling Replace on null would
            // throw; null input therefore gives Undefined.
            if (s == null)
                return FrequencyTypeEnum.Undefined;

            //  Remove spaces
            s = s.Replace(" ", "");

            FrequencyTypeEnum result;
            // TryParse ignores case, so "hour" and "HOUR" both give Hour. It also accepts a
            // numeric string such as "99", which succeeds with a value no member may carry; the
            // IsDefined check below turns such a result into Undefined.
            if (!System.Enum.TryParse(s, true, out result))
                return FrequencyTypeEnum.Undefined;

            if (!System.Enum.IsDefined(typeof(FrequencyTypeEnum), result))
                return FrequencyTypeEnum.Undefined;

            return result;
        }

        /// <summary>
        /// Returns the member name as text for the four listed members and null for every other
        /// value, Undefined included, so callers must allow for a null result.
        /// </summary>
        public static string ToFrequencyTypeAsString(this FrequencyTypeEnum frequencyType)
        {

            switch (frequencyType)
            {
                case FrequencyTypeEnum.Hour:
                    return "Hour";
                case FrequencyTypeEnum.Day:
                    return "Day";
                case FrequencyTypeEnum.Week:
                    return "Week";
                case FrequencyTypeEnum.Once:
                    return "Once";
            }

            return null;
        }
    }

    public static class ContractProductOriginEnumExtensions
    {
        private const string ABU_DHABI_DESCRIPTION = "Abu Dhabi";
        private const string DUBAI_DESCRIPTION = "Dubai";

        /// <summary>
        /// Removing spaces is what lets a label map back: "Abu Dhabi" becomes "AbuDhabi", which
        /// TryParse matches to AbuDhabi without regard to case.
        /// </summary>
        public static ContractProductOriginEnum ToContractProductOrigin(this string s)
        {

            if (s == null)
                return ContractProductOriginEnum.Undefined;

            //  Remove spaces
            s = s.Replace(" ", "");

            ContractProductOriginEnum result;
            if (!System.Enum.TryParse(s, true, out result))
                return ContractProductOriginEnum.Undefined;

            if (!System.Enum.IsDefined(typeof(ContractProductOriginEnum), result))
                return ContractProductOriginEnum.Undefined;

            return result;
        }

        /// <summary>
        /// Only AbuDhabi and Dubai have labels; any other value, Undefined included, yields null.
        /// </summary>
        public static string ToContractProductOriginAsString(this ContractProductOriginEnum contractProductOrigin)
        {

            switch (contractProductOrigin)
            {
                case ContractProductOriginEnum.AbuDhabi:
                    return ABU_DHABI_DESCRIPTION;
                case ContractProductOriginEnum.Dubai:
                    return DUBAI_DESCRIPTION;
            }

            return null;
        }
    }

    public static class EstablishmentEntityTypeEnumExtensions
    {
        private const string RESIDENT_DESCRIPTION = "Resident";
        private const string CITIZEN_DESCRIPTION = "Citizen of UAE or GCC";
        private const string ESTABLISHMENT_DESCRIPTION = "Establishment";
        private const string PROPERTY_OWNER_DESCRIPTION = "Property owner";

        /// <summary>
        /// Spaces are kept here, so only the bare member name parses. "propertyowner" gives
        /// PropertyOwner, but the label "Property owner" fails TryParse and gives Undefined, and so
        /// does "Citizen of UAE or GCC".
        /// </summary>
        public static EstablishmentEntityTypeEnum ToEstablishmentEntityType(this string s)
        {

            if (s == null)
                return EstablishmentEntityTypeEnum.Undefined;

            EstablishmentEntityTypeEnum result;
            if (!System.Enum.TryParse(s, true, out result))
                return EstablishmentEntityTypeEnum.Undefined;

            if (!System.Enum.IsDefined(typeof(EstablishmentEntityTypeEnum), result))
                return EstablishmentEntityTypeEnum.Undefined;

            return result;
        }

        /// <summary>
        /// Citizen is shown with a longer label than its name. These labels are display text and
        /// are not accepted back by ToEstablishmentEntityType.
        /// </summary>
        public static string ToEstablishmentEntityTypeAsString(this EstablishmentEntityTypeEnum establishmentEntityType)
        {

            switch (establishmentEntityType)
            {
                case EstablishmentEntityTypeEnum.Resident:
                    return RESIDENT_DESCRIPTION;
                case EstablishmentEntityTypeEnum.Citizen:
                    return CITIZEN_DESCRIPTION;
                case EstablishmentEntityTypeEnum.Establishment:
                    return ESTABLISHMENT_DESCRIPTION;
                case EstablishmentEntityTypeEnum.PropertyOwner:
                    return PROPERTY_OWNER_DESCRIPTION;
            }

            return null;
        }
    }

    public static class TopUpPolicyEnumExtensions
    {
        private const string TOP_UP_POLICY_DESCRIPTION = "Top-up policy";
        private const string MAIN_POLICY_DESCRIPTION = "Main policy";

        /// <summary>
        /// After space removal, "Top Up" becomes "TopUp" and parses. The label "Top-up policy"
        /// becomes "Top-uppolicy", which matches no member and gives Undefined.
        /// </summary>
        public static TopUpPolicyEnum ToTopUpPolicy(this string s)
        {

            if (s == null)
                return TopUpPolicyEnum.Undefined;

            //  Remove spaces
            s = s.Replace(" ", "");

            TopUpPolicyEnum result;
            if (!System.Enum.TryParse(s, true, out result))
                return TopUpPolicyEnum.Undefined;

            if (!System.Enum.IsDefined(typeof(TopUpPolicyEnum), result))
                return TopUpPolicyEnum.Undefined;

            return result;
        }

        /// <summary>
        /// Maps TopUp and Main to their policy labels; Undefined and any other value give null.
        /// </summary>
        public static string ToTopUpPolicyAsString(this TopUpPolicyEnum topUpPolicy)
        {

            switch (topUpPolicy)
            {
                case TopUpPolicyEnum.TopUp:
                    return TOP_UP_POLICY_DESCRIPTION;
                case TopUpPolicyEnum.Main:
                    return MAIN_POLICY_DESCRIPTION;
            }

            return null;
        }
    }

    public static class PersonCommissionEnumExtensions
    {
        private const string YES_DESCRIPTION = "Yes";
        private const string NO_DESCRIPTION = "No";

        /// <summary>
        /// Spaces are not removed. Because the parse ignores case, "yes" or "NO" still give Yes or
        /// No, and the labels "Yes" and "No" parse back to the same members.
        /// </summary>
        public static PersonCommissionEnum ToPersonCommission(this string s)
        {

            if (s == null)
                return PersonCommissionEnum.Undefined;

            PersonCommissionEnum result;
            if (!System.Enum.TryParse(s, true, out result))
                return PersonCommissionEnum.Undefined;

            if (!System.Enum.IsDefined(typeof(PersonCommissionEnum), result))
                return PersonCommissionEnum.Undefined;

            return result;
        }

        public static string ToPersonCommissionAsString(this PersonCommissionEnum personCommission)
        {

            switch (personCommission)
            {
                case PersonCommissionEnum.Yes:
                    return YES_DESCRIPTION;
                case PersonCommissionEnum.No:
                    return NO_DESCRIPTION;
            }

            return null;
        }
    }

    public static class PersonSalaryBracketEnumExtensions
    {
        private const string LESS_OR_EQUAL_TO4000_DESCRIPTION = "Less than 4,000 AED a month";
        private const string BETWEEN4001_AND12000_DESCRIPTION = "Between 4,001 AED and 12,000 AED a month";
        private const string OVER12000_DESCRIPTION = "More than 12,000 AED a month";
        private const string NO_SALARY_DESCRIPTION = "No salary";
        private const string COMMISSION_ONLY_DESCRIPTION = "Commission only";

        /// <summary>
        /// Space removal makes "Between 4001 And 12000" parse to Between4001And12000. The labels
        /// returned by ToPersonSalaryBracketAsString, with their commas and currency text, do not
        /// parse back and give Undefined.
        /// </summary>
        public static PersonSalaryBracketEnum ToPersonSalaryBracket(this string s)
        {

            if (s == null)
                return PersonSalaryBracketEnum.Undefined;

            //  Remove spaces
            s = s.Replace(" ", "");

            PersonSalaryBracketEnum result;
            if (!System.Enum.TryParse(s, true, out result))
                return PersonSalaryBracketEnum.Undefined;

            if (!System.Enum.IsDefined(typeof(PersonSalaryBracketEnum), result))
                return PersonSalaryBracketEnum.Undefined;

            return result;
        }

        /// <summary>
        /// Each of the five brackets has its own label; Undefined and unlisted values give null.
        /// </summary>
        public static string ToPersonSalaryBracketAsString(this PersonSalaryBracketEnum personSalaryBracket)
        {

            switch (personSalaryBracket)
            {
                case PersonSalaryBracketEnum.LessOrEqualTo4000:
                    return LESS_OR_EQUAL_TO4000_DESCRIPTION;
                case PersonSalaryBracketEnum.Between4001And12000:
                    return BETWEEN4001_AND12000_DESCRIPTION;
                case PersonSalaryBracketEnum.Over12000:
                    return OVER12000_DESCRIPTION;
                case PersonSalaryBracketEnum.NoSalary:
                    return NO_SALARY_DESCRIPTION;
                case PersonSalaryBracketEnum.CommissionOnly:
                    return COMMISSION_ONLY_DESCRIPTION;
            }

            return null;
        }
    }

    public static class PersonEmirateEnumExtensions
    {
        private const string SHARJAH_DESCRIPTION = "Sharjah";
        private const string ABU_DHABI_DESCRIPTION = "Abu Dhabi";
        private const string DUBAI_DESCRIPTION = "Dubai";
        private const string UMM_AL_QUWAIN_DESCRIPTION = "Umm Al Quwain";
        private const string AJMAN_DESCRIPTION = "Ajman";
        private const string RAS_AL_KHAIMAH_DESCRIPTION = "Ras Al Khaimah";
        private const string FUJAIRAH_DESCRIPTION = "Fujairah";
        private const string UAE_NATIONAL_DESCRIPTION = "UAE National";
        private const string DUBAI_NATIONAL_DESCRIPTION = "Dubai National";
        private const string GCC_NATIONAL_DESCRIPTION = "GCC National";
        private const string DIPLOMAT_DESCRIPTION = "Diplomat";

        /// <summary>
        /// With spaces stripped and case ignored, "UAE National" becomes "UAENational" and "Ras Al
        /// Khaimah" becomes "RasAlKhaimah". As a result, every label returned by
        /// ToPersonEmirateAsString parses back to the member it came from.
        /// </summary>
        public static PersonEmirateEnum ToPersonEmirate(this string s)
        {

            if (s == null)
                return PersonEmirateEnum.Undefined;

            //  Remove spaces
            s = s.Replace(" ", "");

            PersonEmirateEnum result;
            if (!System.Enum.TryParse(s, true, out result))
                return PersonEmirateEnum.Undefined;

            if (!System.Enum.IsDefined(typeof(PersonEmirateEnum), result))
                return PersonEmirateEnum.Undefined;

            return result;
        }

        /// <summary>
        /// Eleven members are covered; Undefined or any other value returns null.
        /// </summary>
        public static string ToPersonEmirateAsString(this PersonEmirateEnum personEmirate)
        {

            switch (personEmirate)
            {
                case PersonEmirateEnum.Dubai:
                    return DUBAI_DESCRIPTION;
                case PersonEmirateEnum.DubaiNational:
                    return DUBAI_NATIONAL_DESCRIPTION;
                case PersonEmirateEnum.AbuDhabi:
                    return ABU_DHABI_DESCRIPTION;
                case PersonEmirateEnum.UAENational:
                    return UAE_NATIONAL_DESCRIPTION;
                case PersonEmirateEnum.Sharjah:
                    return SHARJAH_DESCRIPTION;
                case PersonEmirateEnum.Ajman:
                    return AJMAN_DESCRIPTION;
                case PersonEmirateEnum.Fujairah:
                    return FUJAIRAH_DESCRIPTION;
                case PersonEmirateEnum.RasAlKhaimah:
                    return RAS_AL_KHAIMAH_DESCRIPTION;
                case PersonEmirateEnum.UmmAlQuwain:
                    return UMM_AL_QUWAIN_DESCRIPTION;
                case PersonEmirateEnum.GCCNational:
                    return GCC_NATIONAL_DESCRIPTION;
                case PersonEmirateEnum.Diplomat:
                    return DIPLOMAT_DESCRIPTION;
            }

            return null;
        }
    }

    public static class PersonMaritalStatusEnumExtensions
    {
        private const string UNMARRIED_DESCRIPTION = "Unmarried";
        private const string MARRIED_DESCRIPTION = "Married";

        /// <summary>
        /// Spaces are not removed, so only a bare name such as "married" or "UNMARRIED" parses,
        /// matched without regard to case.
        /// </summary>
        public static PersonMaritalStatusEnum ToPersonMaritalStatus(this string s)
        {

            if (s == null)
                return PersonMaritalStatusEnum.Undefined;

            PersonMaritalStatusEnum result;
            if (!System.Enum.TryParse(s, true, out result))
                return PersonMaritalStatusEnum.Undefined;

            if (!System.Enum.IsDefined(typeof(PersonMaritalStatusEnum), result))
                return PersonMaritalStatusEnum.Undefined;

            return result;
        }

        public static string ToPersonMaritalStatusAsString(this PersonMaritalStatusEnum personMaritalStatus)
        {

            switch (personMaritalStatus)
            {
                case PersonMaritalStatusEnum.Unmarried:
                    return UNMARRIED_DESCRIPTION;
                case PersonMaritalStatusEnum.Married:
                    return MARRIED_DESCRIPTION;
            }

            return null;
        }
    }

    public static class PrescriptionTypeEnumExtensions
    {
        /// <summary>
        /// These wire texts carry an "e" prefix that the member names lack. They are therefore
        /// matched explicitly in ToPrescriptionType rather than left to TryParse.
        /// </summary>
        private const string PRESCRIPTION_TYPE_RX_REQUEST = "eRxRequest";
        private const string PRESCRIPTION_TYPE_RX_CANCELLATION = "eRxCancellation";

        public static PrescriptionTypeEnum ToPrescriptionType(this string s)
        {

            if (s == null)
                return PrescriptionTypeEnum.Undefined;

            //  Remove spaces
            s = s.Replace(" ", "");

            // This switch is case-sensitive. "eRxRequest" matches it, but "erxrequest" misses it
            // and falls through to TryParse. The bare names "RxRequest" or "rxrequest" skip the
            // switch and are parsed below.
            switch (s)
            {
                case PRESCRIPTION_TYPE_RX_REQUEST:
                    return PrescriptionTypeEnum.RxRequest;
                case PRESCRIPTION_TYPE_RX_CANCELLATION:
                    return PrescriptionTypeEnum.RxCancellation;
            }

            // From here on, parsing follows the same pattern as the other parsers: a
            // case-insensitive TryParse, then IsDefined, with Undefined for any failure.
            PrescriptionTypeEnum result;
            if (!System.Enum.TryParse(s, true, out result))
                return PrescriptionTypeEnum.Undefined;

            if (!System.Enum.IsDefined(typeof(PrescriptionTypeEnum), result))
                return PrescriptionTypeEnum.Undefined;

            return result;
        }

        /// <summary>
        /// Returns the prefixed wire texts, which ToPrescriptionType maps back to the same members
        /// through its switch; any other value gives null.
        /// </summary>
        public static string ToPrescriptionTypeAsString(this PrescriptionTypeEnum prescriptionType)
        {

            switch (prescriptionType)
            {
                case PrescriptionTypeEnum.RxRequest:
                    return PRESCRIPTION_TYPE_RX_REQUEST;
                case PrescriptionTypeEnum.RxCancellation:
                    return PRESCRIPTION_TYPE_RX_CANCELLATION;
            }

            return null;
        }
    }
}
