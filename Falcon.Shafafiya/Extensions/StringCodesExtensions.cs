using System;
using Falcon.Shafafiya;

namespace Falcon.Shafafiya.Extensions
{
    public static class StringCodesExtensions
    {
        #region Clinician Licenses

        /// <summary>
        /// True if any of the three clinician license repositories holds the code; evaluation stops
        /// at the first match.
        /// </summary>
        public static bool IsShafafiyaClinicianLicense(this string code) =>
            ClinicianDohLicensesRepository.IsCodeValid(code) ||
            ClinicianObtatiaLicensesRepository.IsCodeValid(code) ||
            ClinicianMohLicensesRepository.IsCodeValid(code);

        /// <summary>
        /// The order matters when a code exists in more than one repository: DOH wins, then OBTATIA,
        /// then MOH. Returns null only when none hold it.
        /// </summary>
        public static ClinicianLicense ToShafafiyaClinicianLicense(this string code) =>
            ClinicianDohLicensesRepository.GetCode(code) ??
            ClinicianObtatiaLicensesRepository.GetCode(code) ??
            ClinicianMohLicensesRepository.GetCode(code);

        public static bool IsDohClinicianLicense(this string code) => ClinicianDohLicensesRepository.IsCodeValid(code);


        public static ClinicianLicense ToDohClinicianLicense(this string code) => ClinicianDohLicensesRepository.GetCode(code);


        public static bool IsObtatiaClinicianLicense(this string code) => ClinicianObtatiaLicensesRepository.IsCodeValid(code);

        public static ClinicianLicense ToObtatiaClinicianLicense(this string code) => ClinicianObtatiaLicensesRepository.GetCode(code);

        public static bool IsMohClinicianLicense(this string code) => ClinicianMohLicensesRepository.IsCodeValid(code);

        public static ClinicianLicense ToMohClinicianLicense(this string code) => ClinicianMohLicensesRepository.GetCode(code);

        #endregion

        #region Facility Licenses

        public static bool IsShafafiyaFacilityLicense(this string code) =>
            FacilityDohLicensesRepository.IsCodeValid(code) ||
            FacilityObtatiaLicensesRepository.IsCodeValid(code) ||
            FacilityMohLicensesRepository.IsCodeValid(code);

        /// <summary>
        /// DOH repositories already return FacilityCode; OBTATIA and MOH return DefaultCode and are
        /// copied into a new FacilityCode.
        /// </summary>
        public static FacilityCode ToShafafiyaFacilityLicense(this string code)
        {
            FacilityCode result;
            result = FacilityDohLicensesRepository.GetCode(code);
            if (result != null) return result;

            // OBTATIA is checked before MOH, so a code held by both yields the OBTATIA entry.
            var code2 = FacilityObtatiaLicensesRepository.GetCode(code) ?? FacilityMohLicensesRepository.GetCode(code);
            if (code2 == null) return null;

            // Only Code and Description are copied; any other data on the OBTATIA or MOH entry is
            // dropped.
            return new FacilityCode()
            {
                Code = code2.Code,
                Description = code2.Description,
            };
        }

        public static bool IsDohFacilityLicense(this string code) => FacilityDohLicensesRepository.IsCodeValid(code);

        public static FacilityCode ToDohFacilityLicense(this string code) => FacilityDohLicensesRepository.GetCode(code);

        public static bool IsObtatiaFacilityLicense(this string code) => FacilityObtatiaLicensesRepository.IsCodeValid(code);

        /// <summary>
        /// Returns DefaultCode, not FacilityCode, unlike the DOH variant.
        /// </summary>
        public static DefaultCode ToObtatiaFacilityLicense(this string code) => FacilityObtatiaLicensesRepository.GetCode(code);

        public static bool IsMohFacilityLicense(this string code) => FacilityMohLicensesRepository.IsCodeValid(code);

        public static DefaultCode ToMohFacilityLicense(this string code) => FacilityMohLicensesRepository.GetCode(code);

        #endregion

        #region Payer Licenses

        public static bool IsShafafiyaPayerLicense(this string code) => PayerLicensesRepository.IsCodeValid(code);

        public static DefaultCode ToShafafiyaPayerLicense(this string code) => PayerLicensesRepository.GetCode(code);

        #endregion

        #region TPA Licenses

        public static bool IsShafafiyaTpaLicense(this string code) => TpaLicensesRepository.IsCodeValid(code);

        public static DefaultCode ToShafafiyaTpaLicense(this string code) => TpaLicensesRepository.GetCode(code);

        #endregion

        #region DRG Codes

        /// <summary>
        /// With <paramref name="serviceDate"/>, the <paramref name="code"/> will determine which DRG code repository
        /// to use.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="serviceDate"></param>
        /// <returns></returns>
        public static bool IsValidDrgCode(this string code, DateTime serviceDate) =>
            serviceDate < CommonConstants.DRG_CODE_EFFECTIVE_DATE
                    ? DrgV2012Q2CodesRepository.IsCodeValid(code)
                    : DrgV2012Q2Patch2014CodesRepository.IsCodeValid(code);

        #endregion

        #region To Activity Codes

        /// <summary>
        /// Checks this code against all of the code repositories for activities. The precedence order that this
        /// function uses is as follows:
        /// 1) CPT
        /// 2) HCPCS 
        /// 3) DOH Trade Drug 
        /// 4) CDT 
        /// 5) USCLS
        /// 6) Service 
        /// 7) DRG
        /// 8) DOH Generic Drug
        /// </summary>
        /// <param name="code"></param>
        /// <param name="activityType"></param>
        /// <param name="activityStart"></param>
        /// <returns></returns>
        /// <remarks>
        /// To only check a specific code repository, assign <paramref name="activityType"/> to the respective
        /// code type:
        /// CPT - ActivityType.CPT (3)
        /// HCPCS - ActivityType.HCPCS (4)
        /// DOH Trade Drug - ActivityType.DohTradeDrug (5)
        /// CDT - ActivityType.CDT (6)
        /// Service - ActivityType.Service (8)
        /// DRG - ActivityType.DrgCode (9)
        /// DOH Generic Drug - ActivityType.DohGenericDrug (10)
        /// </remarks>
        public static DefaultCode ToActivityCode(this string code, int activityType = 0, DateTime? activityStart = null)
        {
            // Any value not listed in the switch throws ArgumentOutOfRangeException, including
            // Other passed by a caller that meant "search all".
            switch (activityType)
            {
                case (int) ActivityType.Other:
                    // Order decides which set wins when a code exists in several; each repository
                    // is queried only if all earlier ones returned null.
                    return CptCodesRepository.GetCode(code) ??
                       HcpcsCodesRepository.GetCode(code) ??
                       DohTradeDrugCodesRepository.GetCode(code) ??
                       CdtDentalCodesRepository.GetCode(code) ??
                       UsclsDentalCodesRepository.GetCode(code) ??
                       ServiceCodesRepository.GetCode(code) ??
                       (activityStart.HasValue
                            ? (activityStart < CommonConstants.DRG_CODE_EFFECTIVE_DATE
                                ? DrgV2012Q2CodesRepository.GetCode(code)
                                : DrgV2012Q2Patch2014CodesRepository.GetCode(code))
                            : DrgV2012Q2Patch2014CodesRepository.GetCode(code) ??
                              DrgV2012Q2CodesRepository.GetCode(code)) ??
                       DohGenericDrugCodesRepository.GetCode(code);
                case (int) ActivityType.Cpt:
                    return CptCodesRepository.GetCode(code);
                case (int) ActivityType.Hcpcs:
                    return HcpcsCodesRepository.GetCode(code);
                case (int) ActivityType.DohTradeDrug:
                    return DohTradeDrugCodesRepository.GetCode(code);
                case (int) ActivityType.Cdt:
                    // The Cdt type checks USCLS before CDT, while the Other branch checks CDT
                    // before USCLS, so a shared code can resolve differently.
                    return UsclsDentalCodesRepository.GetCode(code) ??
                           CdtDentalCodesRepository.GetCode(code);
                case (int) ActivityType.Service:
                    return ServiceCodesRepository.GetCode(code);
                case (int) ActivityType.DrgCode:
                    return activityStart.HasValue
                            ? (activityStart < CommonConstants.DRG_CODE_EFFECTIVE_DATE
                                ? DrgV2012Q2CodesRepository.GetCode(code)
                                : DrgV2012Q2Patch2014CodesRepository.GetCode(code))
                            : DrgV2012Q2Patch2014CodesRepository.GetCode(code) ??
                              DrgV2012Q2CodesRepository.GetCode(code);
                case (int) ActivityType.DohGenericDrug:
                    return DohGenericDrugCodesRepository.GetCode(code);
                default:
                    throw new ArgumentOutOfRangeException("activityType");
            }
        }

        /// <summary>
        /// Returns ActivityType.Other when no repository holds the code, which makes ToActivityCode
        /// search every repository.
        /// </summary>
        public static int ToActivityType(this string code)
        {
            // Uses the same precedence as ToActivityCode, so the type returned matches the
            // repository that would be found first; USCLS and CDT both map to Cdt.
            return CptCodesRepository.IsCodeValid(code) ? (int) ActivityType.Cpt :
                   HcpcsCodesRepository.IsCodeValid(code) ? (int) ActivityType.Hcpcs :
                   DohTradeDrugCodesRepository.IsCodeValid(code) ? (int) ActivityType.DohTradeDrug :
                   UsclsDentalCodesRepository.IsCodeValid(code) || CdtDentalCodesRepository.IsCodeValid(code) ? (int) ActivityType.Cdt :
                   ServiceCodesRepository.IsCodeValid(code) ? (int) ActivityType.Service :
                   DrgV2012Q2Patch2014CodesRepository.IsCodeValid(code) || DrgV2012Q2CodesRepository.IsCodeValid(code) ?
                       (int) ActivityType.DrgCode :
                   DohGenericDrugCodesRepository.IsCodeValid(code) ? (int) ActivityType.DohGenericDrug :
                   (int) ActivityType.Other;
        }

        #endregion

        #region To Diagnosis Codes

        /// <summary>
        ///  The date that ICD-10 updates were officially implemented
        /// </summary>
        public static readonly DateTime ICD10_EFFECTIVE_DATE = new DateTime(2017, 01, 01);

        /// <summary>
        /// Checks this code against all of the code repositories for diagnosis. The precedence order that this
        /// function uses is as follows:
        /// 1) ICD-10 v2015
        /// 2) ICD-9 v2011 
        /// 3) ICD-9 v2008 
        /// </summary>
        /// <param name="code"></param>
        /// <param name="effectiveDate"></param>
        /// <param name="icd10EffectiveDate"></param>
        /// <returns></returns>
        public static DefaultCode ToDiagnosisCode(this string code, DateTime? effectiveDate = null, DateTime? icd10EffectiveDate = null)
        {
            // With no date, all three sets are tried newest first, so a code valid in several
            // resolves to ICD-10.
            if (effectiveDate == null)
            {
                return Icd10V2015CodesRepository.GetCode(code) ??
                       Icd9V2011CodesRepository.GetCode(code) ??
                       Icd9V2008CodesRepository.GetCode(code);
            }

            // Callers may move the ICD-10 switch date; it defaults to the start of 2017.
            if (icd10EffectiveDate == null)
            {
                icd10EffectiveDate = ICD10_EFFECTIVE_DATE;
            }

            // Before this fixed date only the ICD-9 v2008 set is used, whatever icd10EffectiveDate
            // is.
            if (effectiveDate < new DateTime(2012, 10, 15))
            {
                return Icd9V2008CodesRepository.GetCode(code);
            }

            // If icd10EffectiveDate is set earlier than the fixed ICD-9 date, this range is empty
            // and dates go straight from ICD-9 v2008 to ICD-10.
            if (effectiveDate < icd10EffectiveDate)
            {
                return Icd9V2011CodesRepository.GetCode(code);
            }

            // Dates on or after the ICD-10 date use ICD-10 only; no ICD-9 fallback is tried.
            return Icd10V2015CodesRepository.GetCode(code);
        }
        
        #endregion
    }
}
