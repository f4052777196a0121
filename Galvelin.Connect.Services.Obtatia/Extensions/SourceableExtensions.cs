/*
 * Pairs raw text with its parsed enum in a Sourceable so the original string travels with the
 * result. Every method has one shape: null input gives a pair of null and the enum's Empty member.
 * Any other string keeps the raw text as the first value and hands parsing to the matching enum
 * extension class. A caller can therefore tell a missing value, with a null source, from an
 * unrecognised one, with a non-null source beside the parser's fallback.
 */
using Galvelin.Common.Primitives;
using Galvelin.Connect.Obtatia;

namespace Galvelin.Connect.Services.Obtatia.Extensions
{

    public static class SourceableExtensions
    {

        #region General members

        /// <summary>
        /// Unknown text such as "xyz" gives ("xyz", Empty), because ToObtatiaEncounterStartType
        /// falls back to Empty.
        /// </summary>
        public static Sourceable<string, ObtatiaEncounterStartTypeEnum> ToSourceableObtatiaEncounterStartType(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, ObtatiaEncounterStartTypeEnum>(null, ObtatiaEncounterStartTypeEnum.Empty);
            }

            return new Sourceable<string, ObtatiaEncounterStartTypeEnum>(s, ObtatiaEncounterStartTypeEnumExtensions.ToObtatiaEncounterStartType(s));
        }

        /// <summary>
        /// The null branch sets Empty directly, so ToFrequencyType is only ever called with a
        /// non-null string.
        /// </summary>
        public static Sourceable<string, FrequencyTypeEnum> ToSourceableFrequencyType(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, FrequencyTypeEnum>(null, FrequencyTypeEnum.Empty);
            }

            return new Sourceable<string, FrequencyTypeEnum>(s, FrequencyTypeEnumExtensions.ToFrequencyType(s));
        }

        #endregion


        #region Person members

        /// <summary>
        /// The raw string is stored exactly as passed, and only the enum half depends on
        /// ToPersonMaritalStatus.
        /// </summary>
        public static Sourceable<string, PersonMaritalStatusEnum> ToSourceablePersonMaritalStatus(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, PersonMaritalStatusEnum>(null, PersonMaritalStatusEnum.Empty);
            }

            return new Sourceable<string, PersonMaritalStatusEnum>(s, PersonMaritalStatusEnumExtensions.ToPersonMaritalStatus(s));
        }

        /// <summary>
        /// The enum half comes from ToPersonEmirate, and the source half keeps the input unchanged.
        /// </summary>
        public static Sourceable<string, PersonEmirateEnum> ToSourceablePersonEmirate(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, PersonEmirateEnum>(null, PersonEmirateEnum.Empty);
            }

            return new Sourceable<string, PersonEmirateEnum>(s, PersonEmirateEnumExtensions.ToPersonEmirate(s));
        }

        /// <summary>
        /// The null branch supplies PersonSalaryBracketEnum.Empty itself rather than asking
        /// ToPersonSalaryBracket.
        /// </summary>
        public static Sourceable<string, PersonSalaryBracketEnum> ToSourceablePersonSalaryBracket(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, PersonSalaryBracketEnum>(null, PersonSalaryBracketEnum.Empty);
            }

            return new Sourceable<string, PersonSalaryBracketEnum>(s, PersonSalaryBracketEnumExtensions.ToPersonSalaryBracket(s));
        }

        #endregion


        #region Establishment members

        /// <summary>
        /// This method pairs the commission text with its enum, although it sits in the
        /// establishment group.
        /// </summary>
        public static Sourceable<string, PersonCommissionEnum> ToSourceablePersonCommission(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, PersonCommissionEnum>(null, PersonCommissionEnum.Empty);
            }

            return new Sourceable<string, PersonCommissionEnum>(s, PersonCommissionEnumExtensions.ToPersonCommission(s));
        }

        /// <summary>
        /// The source half keeps the input as passed, and the enum half comes from
        /// ToContractProductOrigin.
        /// </summary>
        public static Sourceable<string, ContractProductOriginEnum> ToSourceableContractProductOrigin(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, ContractProductOriginEnum>(null, ContractProductOriginEnum.Empty);
            }

            return new Sourceable<string, ContractProductOriginEnum>(s, ContractProductOriginEnumExtensions.ToContractProductOrigin(s));
        }

        /// <summary>
        /// The null branch supplies TopUpPolicyEnum.Empty itself rather than calling ToTopUpPolicy.
        /// </summary>
        public static Sourceable<string, TopUpPolicyEnum> ToSourceableTopUpPolicy(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, TopUpPolicyEnum>(null, TopUpPolicyEnum.Empty);
            }

            return new Sourceable<string, TopUpPolicyEnum>(s, TopUpPolicyEnumExtensions.ToTopUpPolicy(s));
        }

        /// <summary>
        /// The enum half comes from ToEstablishmentEntityType, and the source half keeps the input
        /// unchanged.
        /// </summary>
        public static Sourceable<string, EstablishmentEntityTypeEnum> ToSourceableEstablishmentEntityType(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, EstablishmentEntityTypeEnum>(null, EstablishmentEntityTypeEnum.Empty);
            }

            return new Sourceable<string, EstablishmentEntityTypeEnum>(s, EstablishmentEntityTypeEnumExtensions.ToEstablishmentEntityType(s));
        }

        #endregion


        #region Rx members

        /// <summary>
        /// The null branch supplies PrescriptionTypeEnum.Empty itself, so ToPrescriptionType never
        /// receives null.
        /// </summary>
        public static Sourceable<string, PrescriptionTypeEnum> ToSourceablePrescriptionType(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, PrescriptionTypeEnum>(null, PrescriptionTypeEnum.Empty);
            }

            return new Sourceable<string, PrescriptionTypeEnum>(s, PrescriptionTypeEnumExtensions.ToPrescriptionType(s));
        }

        #endregion


        #region Medical report members

        /// <summary>
        /// The source keeps spaces and casing, so " principal " gives (" principal ", Principal),
        /// while formatting that value back gives "Principal".
        /// </summary>
        public static Sourceable<string, ObtatiaDiagnosisTypeEnum> ToSourceableObtatiaDiagnosisType(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, ObtatiaDiagnosisTypeEnum>(null, ObtatiaDiagnosisTypeEnum.Empty);
            }

            return new Sourceable<string, ObtatiaDiagnosisTypeEnum>(s, ObtatiaDiagnosisTypeEnumExtensions.ToObtatiaDiagnosisType(s));
        }

        /// <summary>
        /// For "Universal Dental" the pair is ("Universal Dental", UniversalDental), and
        /// ToObtatiaObservationTypeAsString gives back the same text.
        /// </summary>
        public static Sourceable<string, ObtatiaObservationTypeEnum> ToSourceableObtatiaObservationType(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, ObtatiaObservationTypeEnum>(null, ObtatiaObservationTypeEnum.Empty);
            }

            return new Sourceable<string, ObtatiaObservationTypeEnum>(s, ObtatiaObservationTypeEnumExtensions.ToObtatiaObservationType(s));
        }

        /// <summary>
        /// "poa" gives ("poa", POA); the source keeps the caller's casing, while
        /// ToObtatiaDxInfoTypeAsString would give "POA".
        /// </summary>
        public static Sourceable<string, ObtatiaDxInfoTypeEnum> ToSourceableObtatiaDxInfoType(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, ObtatiaDxInfoTypeEnum>(null, ObtatiaDxInfoTypeEnum.Empty);
            }

            return new Sourceable<string, ObtatiaDxInfoTypeEnum>(s, ObtatiaDxInfoEnumExtensions.ToObtatiaDxInfoType(s));
        }

        /// <summary>
        /// Short codes such as "OP" are resolved through ToObtatiaDxInfoCode, and the raw text stays as
        /// the source.
        /// </summary>
        public static Sourceable<string, ObtatiaDxInfoCodeEnum> ToSourceableObtatiaDxInfoCode(this string s)
        {

            if (s == null)
            {
                return new Sourceable<string, ObtatiaDxInfoCodeEnum>(null, ObtatiaDxInfoCodeEnum.Empty);
            }

            // For example, "w" becomes ("w", ClinicallyUndetermined), and unmatched text is paired
            // with Empty.
            return new Sourceable<string, ObtatiaDxInfoCodeEnum>(s, ObtatiaDxInfoEnumExtensions.ToObtatiaDxInfoCode(s));
        }

        #endregion

    }

}
