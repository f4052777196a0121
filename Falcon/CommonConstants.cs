/*
 * Holds shared constants for the code tables: three date format patterns, a machine-wide data
 * folder path, an en-US format provider, a fixed DRG effective date, and two maps keyed by
 * CodeTypeEnum. The two maps have the same 42 keys. For a given code type, the first map gives the
 * collection name that ToPersistentCollectionName looks up. The second gives the BaseCode subclass
 * that holds its entries, and each of those classes satisfies the TEntity constraint on ActualCode
 * and CodeUpdate. A code type missing from the first map makes ToPersistentCollectionName throw
 * KeyNotFoundException, so a new code type belongs in both maps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Falcon
{
    /// <summary>
    /// Being static, the class cannot be instantiated, and its readonly fields are set once, in
    /// textual order, before a static field is first read; none of them reads another. If any
    /// initializer throws, for example on a duplicate key in either map, every later access to the
    /// class fails with TypeInitializationException. The const strings are copied into calling code
    /// at compile time, so changing one needs dependent assemblies rebuilt, while the static
    /// readonly fields are read at run time.
    /// </summary>
    public static class CommonConstants
    {
        /// <summary>
        /// Custom .NET pattern with full weekday name, full month name, two-digit day, four-digit
        /// year and 24-hour time; the commas and spaces are literal. Weekday and month names come
        /// from the culture passed in, so formatting with ENGLISH_CULTURE_INFO gives English names,
        /// and ':' is the culture's time separator. For example, day 7 of a month at ten past two
        /// in the afternoon prints its day as 07 and its time as 14:10:00.
        /// </summary>
        public const string NOTIFICATIONS_DATE_FORMAT = "dddd, MMMM dd, yyyy HH:mm:ss";
        /// <summary>
        /// Shorter pattern with no time part: full weekday name, then day, full month name and
        /// year, with the day before the month, unlike NOTIFICATIONS_DATE_FORMAT. Since only dddd,
        /// dd, MMMM and yyyy appear, two values on the same calendar day format identically
        /// whatever their hours.
        /// </summary>
        public const string DEFAULT_NOTIFICATIONS_DATE_FORMAT = "dddd, dd MMMM yyyy";
        /// <summary>
        /// Compact pattern with the abbreviated month name between literal hyphens, so the text
        /// depends on the culture's abbreviated names, which are three letters under en-US. HH runs
        /// 00 to 23, and there is no fractional second, so values less than one second apart can
        /// print the same.
        /// </summary>
        public const string WATCHDOG_DATE_FULL_TIME_FORMAT = "dd-MMM-yyyy HH:mm:ss";

        /// <summary>
        /// CommonDocuments is shared by all users of the machine, so every account uses the same
        /// data folder.
        /// </summary>
        public static readonly string PATH_TO_DATA_FILES = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "Galvelin", "Falcon");

        /// <summary>
        /// Maps each code type to the collection name string that ToPersistentCollectionName
        /// returns. All 42 values are distinct, so a name also identifies its code type. A
        /// collection initializer calls Add for each entry, so a repeated key throws while the
        /// class is initialized instead of overwriting an entry. The field is readonly only as a
        /// reference: the dictionary can still be changed through IDictionary, and such a change is
        /// seen by every caller in the process. The keys and their order match
        /// ENTITY_TYPE_PER_COLLECTION_TYPE_MAPPER.
        /// </summary>
        public static readonly IDictionary<CodeTypeEnum, string> COLLECTION_TYPE_PER_COLLECTION_NAME_MAPPER = new Dictionary<CodeTypeEnum, string>
                                                                                                                   {
                                                                                                                       { CodeTypeEnum.ClinicianLicensesDoh, "DC1" },
                                                                                                                       { CodeTypeEnum.CptCodes, "DC2" },
                                                                                                                       { CodeTypeEnum.CdtDentalCodes, "DC3" },
                                                                                                                       { CodeTypeEnum.UsclsDentalCodes, "DC3.2" },
                                                                                                                       { CodeTypeEnum.Icd9Cm2008Codes, "DC4" },
                                                                                                                       { CodeTypeEnum.Icd9Cm2011Codes, "DC4.2" },
                                                                                                                       { CodeTypeEnum.Icd10Cm2015Codes, "DC4.3" },
                                                                                                                       { CodeTypeEnum.DrgCodesV2012Q2, "DC5" },
                                                                                                                       { CodeTypeEnum.GalvelinTradeDrugCodes, "DC6" },
                                                                                                                       { CodeTypeEnum.DohTradeDrugCodes, "DC6.2" },
                                                                                                                       { CodeTypeEnum.HcpcsCodes, "DC7" },
                                                                                                                       { CodeTypeEnum.InsuranceCompanies, "DC8" },
                                                                                                                       { CodeTypeEnum.Nationalities, "DC9" },
                                                                                                                       { CodeTypeEnum.FacilityLicensesDoh, "DC10" },
                                                                                                                       { CodeTypeEnum.ServiceCodes, "DC11" },
                                                                                                                       { CodeTypeEnum.ThirdPartyAdministrators, "DC12" },
                                                                                                                       { CodeTypeEnum.ClinicianLicensesObtatia, "DC13" },
                                                                                                                       { CodeTypeEnum.ClinicianLicensesMoh, "DC14" },
                                                                                                                       { CodeTypeEnum.FacilityLicensesObtatia, "DC15" },
                                                                                                                       { CodeTypeEnum.FacilityLicensesMoh, "DC16" },
                                                                                                                       { CodeTypeEnum.BenefitPackages, "DC18" },
                                                                                                                       { CodeTypeEnum.LoincCodes, "DC22" },
                                                                                                                       { CodeTypeEnum.DenialCodes, "DC25" },
                                                                                                                       { CodeTypeEnum.UniversalToothNumbering, "DC26" },
                                                                                                                       { CodeTypeEnum.ObservationCodes, "DC27" },
                                                                                                                       { CodeTypeEnum.Isco08Codes, "DC28" },
                                                                                                                       { CodeTypeEnum.LocationCodes, "DC29" },
                                                                                                                       { CodeTypeEnum.Icdo3Codes, "DC30" },
                                                                                                                       { CodeTypeEnum.DohGenericDrugCodes, "DC31.2" }, 
                                                                                                                       { CodeTypeEnum.DrgCodesV2012Q2Patch15Sep2014, "DC31" },
                                                                                                                       { CodeTypeEnum.PayerLicensesRepository, "DC208" }, 
                                                                                                                       { CodeTypeEnum.TpaLicensesRepository, "DC212" }, 
                                                                                                                       { CodeTypeEnum.GdrfaNationalities, "DC250" }, 
                                                                                                                       { CodeTypeEnum.DscLocations, "DC251" }, 
                                                                                                                       { CodeTypeEnum.Icd10AmCodes, "DC504" }, 
                                                                                                                       { CodeTypeEnum.Icd10AmV10Codes, "DC504.2" },
                                                                                                                       { CodeTypeEnum.AchiV6Codes, "DC505" }, 
                                                                                                                       { CodeTypeEnum.AchiV10Codes, "DC505.2" },
                                                                                                                       { CodeTypeEnum.DrgV6Codes, "DC506" }, 
                                                                                                                       { CodeTypeEnum.DrgV9Codes, "DC506.2" }, 
                                                                                                                       { CodeTypeEnum.IsoNationalityCodes, "DC509" },
                                                                                                                       { CodeTypeEnum.SaudiCityCodes, "DC601" }
                                                                                                                   };

        /// <summary>
        /// Maps each code type to the BaseCode subclass that holds its entries, with the same keys
        /// as the collection-name map. Most map to DefaultCode. The three clinician license types
        /// use ClinicianLicense, UsclsDentalCodes uses UsclsCode, and both DrgCodesV2012Q2 types
        /// use DohDrgCodeV2012Q2. Both trade drug types use TradeDrugCode, and ObservationCodes
        /// uses ObservationCode. Only FacilityLicensesDoh uses FacilityCode; the other two facility
        /// license types use DefaultCode. ClinicianLicense, FacilityCode and ObservationCode derive
        /// straight from BaseCode, so their entries cannot be cast to DefaultCode and have no price
        /// or date fields.
        /// </summary>
        public static readonly IDictionary<CodeTypeEnum, Type> ENTITY_TYPE_PER_COLLECTION_TYPE_MAPPER = new Dictionary<CodeTypeEnum, Type>
                                                                                               {
                                                                                                   { CodeTypeEnum.ClinicianLicensesDoh, typeof(ClinicianLicense) },
                                                                                                   { CodeTypeEnum.CptCodes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.CdtDentalCodes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.UsclsDentalCodes, typeof(UsclsCode) },
                                                                                                   { CodeTypeEnum.Icd9Cm2008Codes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.Icd9Cm2011Codes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.Icd10Cm2015Codes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.DrgCodesV2012Q2, typeof(DohDrgCodeV2012Q2) },
                                                                                                   { CodeTypeEnum.GalvelinTradeDrugCodes, typeof(TradeDrugCode) },
                                                                                                   { CodeTypeEnum.DohTradeDrugCodes, typeof(TradeDrugCode) },
                                                                                                   { CodeTypeEnum.HcpcsCodes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.InsuranceCompanies, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.Nationalities, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.FacilityLicensesDoh, typeof(FacilityCode) },
                                                                                                   { CodeTypeEnum.ServiceCodes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.ThirdPartyAdministrators, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.ClinicianLicensesObtatia, typeof(ClinicianLicense) },
                                                                                                   { CodeTypeEnum.ClinicianLicensesMoh, typeof(ClinicianLicense) },
                                                                                                   { CodeTypeEnum.FacilityLicensesObtatia, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.FacilityLicensesMoh, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.BenefitPackages, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.LoincCodes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.DenialCodes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.UniversalToothNumbering, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.ObservationCodes, typeof(ObservationCode) },
                                                                                                   { CodeTypeEnum.Isco08Codes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.LocationCodes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.Icdo3Codes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.DohGenericDrugCodes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.DrgCodesV2012Q2Patch15Sep2014, typeof(DohDrgCodeV2012Q2) },
                                                                                                   { CodeTypeEnum.PayerLicensesRepository, typeof(DefaultCode) }, 
                                                                                                   { CodeTypeEnum.TpaLicensesRepository, typeof(DefaultCode) }, 
                                                                                                   { CodeTypeEnum.GdrfaNationalities, typeof(DefaultCode) }, 
                                                                                                   { CodeTypeEnum.DscLocations, typeof(DefaultCode) }, 
                                                                                                   { CodeTypeEnum.Icd10AmCodes, typeof(DefaultCode) }, 
                                                                                                   { CodeTypeEnum.Icd10AmV10Codes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.AchiV6Codes, typeof(DefaultCode) }, 
                                                                                                   { CodeTypeEnum.AchiV10Codes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.DrgV6Codes, typeof(DefaultCode) }, 
                                                                                                   { CodeTypeEnum.DrgV9Codes, typeof(DefaultCode) }, 
                                                                                                   { CodeTypeEnum.IsoNationalityCodes, typeof(DefaultCode) },
                                                                                                   { CodeTypeEnum.SaudiCityCodes, typeof(DefaultCode) }
                                                                                               };

        /// <summary>
        /// en-US culture exposed as IFormatProvider, so it can be passed straight to ToString and
        /// Parse calls, including with the date patterns above, to get English names and US number
        /// formatting whatever the machine's culture is. Because it is built with new
        /// CultureInfo(name), user overrides from the system settings apply when en-US is also the
        /// current Windows culture; CultureInfo.GetCultureInfo would give a read-only instance
        /// without them. Reading DateTimeFormat or NumberFormat needs a cast back to CultureInfo.
        /// </summary>
        public static readonly IFormatProvider ENGLISH_CULTURE_INFO = new CultureInfo("en-US");

        /// <summary>
        /// Built with the year, month, day constructor, so it is midnight with
        /// DateTimeKind.Unspecified. DateTime comparisons ignore Kind and compare ticks alone, so
        /// checking a UTC or local value against it compares the raw clock readings without
        /// time-zone conversion. Any time on that day compares greater than or equal to it.
        /// </summary>
        public static readonly DateTime DRG_CODE_EFFECTIVE_DATE = new DateTime(2014,9,15);
    }
}
