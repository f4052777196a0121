/*
 * Turns raw text codes into Sourceable pairs that hold the original string next to a typed enum
 * value, so the input text is kept even when it cannot be mapped. Every method has the same shape.
 * Null gives a null source with the enum's fallback member, and text that does not map gives the
 * same fallback but keeps the text. Most methods map by member name or number through
 * Enum.TryParse followed by Enum.IsDefined. The gender, marital status, provider type and primary
 * eligibility methods instead match trimmed, upper-cased single letters. The methods share no
 * state and can be called in any order.
 */
using System;
using Galvelin.Common.Primitives;

namespace Galvelin.Connect.Aladdin.Services;

public static class SourceableExtensions
{
  /// <summary>
  /// Enum.TryParse with ignoreCase true accepts a member name in any case, or a numeric string.
  /// IsDefined then drops numbers that no member has, which TryParse alone would let through. For
  /// example, "notknown" gives NotKnown, while "999" parses but, unless some member has that value,
  /// fails IsDefined and falls back to NotKnown. A comma list such as "X,Y" is OR-ed into one value
  /// and survives only if that combined value is itself a member. The source keeps s exactly as
  /// given, untrimmed.
  /// </summary>
  public static Sourceable<string, AdmissionTypeEnum> ToSourceableAdmissionType(this string? s) =>
    s == null
      ? new Sourceable<string, AdmissionTypeEnum>(null, AdmissionTypeEnum.NotKnown)
      : new Sourceable<string, AdmissionTypeEnum>(s, Enum.TryParse(s, true, out AdmissionTypeEnum e) ? Enum.IsDefined(typeof(AdmissionTypeEnum), e) ? e : AdmissionTypeEnum.NotKnown : AdmissionTypeEnum.NotKnown);

  public static Sourceable<string, ServiceEventTypeEnum> ToSourceableServiceEventType(this string? s) =>
    s == null
      ? new Sourceable<string, ServiceEventTypeEnum>(null, ServiceEventTypeEnum.NotKnown)
      : new Sourceable<string, ServiceEventTypeEnum>(s, Enum.TryParse(s, true, out ServiceEventTypeEnum e) ? Enum.IsDefined(typeof(ServiceEventTypeEnum), e) ? e : ServiceEventTypeEnum.NotKnown : ServiceEventTypeEnum.NotKnown);

  public static Sourceable<string, CareTypeEnum> ToSourceableCareType(this string? s) =>
    s == null
      ? new Sourceable<string, CareTypeEnum>(null, CareTypeEnum.NotKnown)
      : new Sourceable<string, CareTypeEnum>(s, Enum.TryParse(s, true, out CareTypeEnum e) ? Enum.IsDefined(typeof(CareTypeEnum), e) ? e : CareTypeEnum.NotKnown : CareTypeEnum.NotKnown);

  public static Sourceable<string, DischargeModeEnum> ToSourceableDischargeModeEnum(this string? s) =>
    s == null
      ? new Sourceable<string, DischargeModeEnum>(null, DischargeModeEnum.NotKnown)
      : new Sourceable<string, DischargeModeEnum>(s, Enum.TryParse(s, true, out DischargeModeEnum e) ? Enum.IsDefined(typeof(DischargeModeEnum), e) ? e : DischargeModeEnum.NotKnown : DischargeModeEnum.NotKnown);

  public static Sourceable<string, EmergencyArrivalCodeEnum> ToSourceableEmergencyArrivalCode(this string? s) =>
    s == null
      ? new Sourceable<string, EmergencyArrivalCodeEnum>(null, EmergencyArrivalCodeEnum.NotKnown)
      : new Sourceable<string, EmergencyArrivalCodeEnum>(s, Enum.TryParse(s, true, out EmergencyArrivalCodeEnum e) ? Enum.IsDefined(typeof(EmergencyArrivalCodeEnum), e) ? e : EmergencyArrivalCodeEnum.NotKnown : EmergencyArrivalCodeEnum.NotKnown);

  public static Sourceable<string, EmergencyDispositionCodeEnum> ToSourceableEmergencyDispositionCode(this string? s) =>
    s == null
      ? new Sourceable<string, EmergencyDispositionCodeEnum>(null, EmergencyDispositionCodeEnum.NotKnown)
      : new Sourceable<string, EmergencyDispositionCodeEnum>(s, Enum.TryParse(s, true, out EmergencyDispositionCodeEnum e) ? Enum.IsDefined(typeof(EmergencyDispositionCodeEnum), e) ? e : EmergencyDispositionCodeEnum.NotKnown : EmergencyDispositionCodeEnum.NotKnown);

  /// <summary>
  /// Matching uses s.Trim().ToUpper(), so " f " gives Female while the source still holds " f ".
  /// Only the listed single letters map. A full word such as "Female" falls to NotSpecified, the
  /// same value null gives, and only the null source tells those two cases apart.
  /// </summary>
  public static Sourceable<string, GenderEnum> ToSourceableGender(this string? s) =>
    s == null
      ? new Sourceable<string, GenderEnum>(null, GenderEnum.NotSpecified)
      : new Sourceable<string, GenderEnum>(s, s.Trim().ToUpper() switch
      {
        "C" => GenderEnum.CircumcisedFemale,
        "A" => GenderEnum.Ambiguous,
        "B" => GenderEnum.Both,
        "F" => GenderEnum.Female,
        "M" => GenderEnum.Male,
        "N" => GenderEnum.Undifferentiated,
        "K" => GenderEnum.Unknown,
        "U" => GenderEnum.Undetermined,
        _ => GenderEnum.NotSpecified,
      });

  public static Sourceable<string, IntendedLosEnum> ToSourceableIntendedLos(this string? s) =>
    s == null
      ? new Sourceable<string, IntendedLosEnum>(null, IntendedLosEnum.NotKnown)
      : new Sourceable<string, IntendedLosEnum>(s, Enum.TryParse(s, true, out IntendedLosEnum e) ? Enum.IsDefined(typeof(IntendedLosEnum), e) ? e : IntendedLosEnum.NotKnown : IntendedLosEnum.NotKnown);

  /// <summary>
  /// Uses the same letter matching as gender, but the letters mean different things per field: U is
  /// Unmarried here and Undetermined for gender. Unlisted letters and null both give NotSpecified.
  /// </summary>
  public static Sourceable<string, MaritalStatusEnum> ToSourceableMaritalStatus(this string? s) =>
    s == null
      ? new Sourceable<string, MaritalStatusEnum>(null, MaritalStatusEnum.NotSpecified)
      : new Sourceable<string, MaritalStatusEnum>(s, s.Trim().ToUpper() switch
      {
        "A" => MaritalStatusEnum.Annulled,
        "D" => MaritalStatusEnum.Divorced,
        "M" => MaritalStatusEnum.Married,
        "S" => MaritalStatusEnum.Single,
        "U" => MaritalStatusEnum.Unmarried,
        "W" => MaritalStatusEnum.Widowed,
        _ => MaritalStatusEnum.NotSpecified,
      });

  public static Sourceable<string, OccupationEnum> ToSourceableOccupation(this string? s) =>
    s == null
      ? new Sourceable<string, OccupationEnum>(null, OccupationEnum.NotKnown)
      : new Sourceable<string, OccupationEnum>(s, Enum.TryParse(s, true, out OccupationEnum e) ? Enum.IsDefined(typeof(OccupationEnum), e) ? e : OccupationEnum.NotKnown : OccupationEnum.NotKnown);

  public static Sourceable<string, PatientClinicalComplexityLevelEnum> ToSourceablePccl(this string? s) =>
    s == null
      ? new Sourceable<string, PatientClinicalComplexityLevelEnum>(null, PatientClinicalComplexityLevelEnum.NotKnown)
      : new Sourceable<string, PatientClinicalComplexityLevelEnum>(s, Enum.TryParse(s, true, out PatientClinicalComplexityLevelEnum e) ? Enum.IsDefined(typeof(PatientClinicalComplexityLevelEnum), e) ? e : PatientClinicalComplexityLevelEnum.NotKnown : PatientClinicalComplexityLevelEnum.NotKnown);

  public static Sourceable<string, PilgrimTypeEnum> ToSourceablePilgrimType(this string? s) =>
    s == null
      ? new Sourceable<string, PilgrimTypeEnum>(null, PilgrimTypeEnum.NotKnown)
      : new Sourceable<string, PilgrimTypeEnum>(s, Enum.TryParse(s, true, out PilgrimTypeEnum e) ? Enum.IsDefined(typeof(PilgrimTypeEnum), e) ? e : PilgrimTypeEnum.NotKnown : PilgrimTypeEnum.NotKnown);

  /// <summary>
  /// This letter table is identical to the primary eligibility table below, and keeping them in
  /// step is manual work: a letter added to one is not recognized by the other. Unlike gender and
  /// marital status, unmatched or null input falls back to NotKnown here.
  /// </summary>
  public static Sourceable<string, ProviderTypeEnum> ToSourceableProviderType(this string? s) =>
    s == null
      ? new Sourceable<string, ProviderTypeEnum>(null, ProviderTypeEnum.NotKnown)
      : new Sourceable<string, ProviderTypeEnum>(s, s.Trim().ToUpper() switch
      {
        "D" => ProviderTypeEnum.Domestic,
        "E" => ProviderTypeEnum.Emergency,
        "H" => ProviderTypeEnum.HomeCare,
        "I" => ProviderTypeEnum.InternationalReferral,
        "N" => ProviderTypeEnum.Nadec,
        "P" => ProviderTypeEnum.Pharmacy,
        "X" => ProviderTypeEnum.Telemedicine,
        "C" => ProviderTypeEnum.Telephone,
        "V" => ProviderTypeEnum.Virtual,
        "Y" => ProviderTypeEnum.MobileUnit,
        _ => ProviderTypeEnum.NotKnown,
      });

  /// <summary>
  /// Maps the same ten letters as ProviderType onto its own enum, but unmatched and null input fall
  /// back to NotSpecified rather than NotKnown. For example, "z" gives NotSpecified with source
  /// "z", and " x " gives Telemedicine with source " x ".
  /// </summary>
  public static Sourceable<string, PatientPrimaryEligibiltyEnum> ToSourceablePatientPrimaryEligibilty(this string? s) =>
    s == null
      ? new Sourceable<string, PatientPrimaryEligibiltyEnum>(null, PatientPrimaryEligibiltyEnum.NotSpecified)
      : new Sourceable<string, PatientPrimaryEligibiltyEnum>(s, s.Trim().ToUpper() switch
      {
        "D" => PatientPrimaryEligibiltyEnum.Domestic,
        "E" => PatientPrimaryEligibiltyEnum.Emergency,
        "H" => PatientPrimaryEligibiltyEnum.HomeCare,
        "I" => PatientPrimaryEligibiltyEnum.InternationalReferral,
        "N" => PatientPrimaryEligibiltyEnum.Nadec,
        "P" => PatientPrimaryEligibiltyEnum.Pharmacy,
        "X" => PatientPrimaryEligibiltyEnum.Telemedicine,
        "C" => PatientPrimaryEligibiltyEnum.Telephone,
        "V" => PatientPrimaryEligibiltyEnum.Virtual,
        "Y" => PatientPrimaryEligibiltyEnum.MobileUnit,
        _ => PatientPrimaryEligibiltyEnum.NotSpecified,
      });

  public static Sourceable<string, ReligionEnum> ToSourceableReligion(this string? s) =>
    s == null
      ? new Sourceable<string, ReligionEnum>(null, ReligionEnum.NotKnown)
      : new Sourceable<string, ReligionEnum>(s, Enum.TryParse(s, true, out ReligionEnum e) ? Enum.IsDefined(typeof(ReligionEnum), e) ? e : ReligionEnum.NotKnown : ReligionEnum.NotKnown);

  public static Sourceable<string, TriageCategoryEnum> ToSourcableTriageCategory(this string? s) =>
    s == null
      ? new Sourceable<string, TriageCategoryEnum>(null, TriageCategoryEnum.NotKnown)
      : new Sourceable<string, TriageCategoryEnum>(s, Enum.TryParse(s, true, out TriageCategoryEnum e) ? Enum.IsDefined(typeof(TriageCategoryEnum), e) ? e : TriageCategoryEnum.NotKnown : TriageCategoryEnum.NotKnown);

  /// <summary>
  /// An EncounterType of NotKnown, which this method gives for null or unmapped text, makes
  /// IsInpatient, IsEmergency and IsOutpatient in EncounterTypeEnumExtensions all return false. A
  /// caller that branches only on those three checks therefore treats such encounters as none of
  /// the three kinds.
  /// </summary>
  public static Sourceable<string, EncounterTypeEnum> ToSourcableEncounterType(this string? s) =>
    s == null
      ? new Sourceable<string, EncounterTypeEnum>(null, EncounterTypeEnum.NotKnown)
      : new Sourceable<string, EncounterTypeEnum>(s, Enum.TryParse(s, true, out EncounterTypeEnum e) ? Enum.IsDefined(typeof(EncounterTypeEnum), e) ? e : EncounterTypeEnum.NotKnown : EncounterTypeEnum.NotKnown);

  public static Sourceable<string, ActivityTypeEnum> ToSourcableActivityType(this string? s) =>
    s == null
      ? new Sourceable<string, ActivityTypeEnum>(null, ActivityTypeEnum.NotKnown)
      : new Sourceable<string, ActivityTypeEnum>(s, Enum.TryParse(s, true, out ActivityTypeEnum e) ? Enum.IsDefined(typeof(ActivityTypeEnum), e) ? e : ActivityTypeEnum.NotKnown : ActivityTypeEnum.NotKnown);

  public static Sourceable<string, DiagnosisTypeEnum> ToSourcableDiagnosisType(this string? s) =>
    s == null
      ? new Sourceable<string, DiagnosisTypeEnum>(null, DiagnosisTypeEnum.NotKnown)
      : new Sourceable<string, DiagnosisTypeEnum>(s, Enum.TryParse(s, true, out DiagnosisTypeEnum e) ? Enum.IsDefined(typeof(DiagnosisTypeEnum), e) ? e : DiagnosisTypeEnum.NotKnown : DiagnosisTypeEnum.NotKnown);

  public static Sourceable<string, ConditionOnsetFlagEnum> ToSourcableConditionOnsetFlag(this string? s) =>
    s == null
      ? new Sourceable<string, ConditionOnsetFlagEnum>(null, ConditionOnsetFlagEnum.NotKnown)
      : new Sourceable<string, ConditionOnsetFlagEnum>(s, Enum.TryParse(s, true, out ConditionOnsetFlagEnum e) ? Enum.IsDefined(typeof(ConditionOnsetFlagEnum), e) ? e : ConditionOnsetFlagEnum.NotKnown : ConditionOnsetFlagEnum.NotKnown);

  /// <summary>
  /// As with the other name-or-number parsers, "2" maps to whichever member has value 2, if any,
  /// and not to a member whose name contains 2. A value that no member has ends as NotKnown, with
  /// the text kept as the source.
  /// </summary>
  public static Sourceable<string, CodeSetEditionEnum> ToSourceableCodeSetEdition(this string? s) =>
    s == null
      ? new Sourceable<string, CodeSetEditionEnum>(null, CodeSetEditionEnum.NotKnown)
      : new Sourceable<string, CodeSetEditionEnum>(s, Enum.TryParse(s, true, out CodeSetEditionEnum e) ? Enum.IsDefined(typeof(CodeSetEditionEnum), e) ? e : CodeSetEditionEnum.NotKnown : CodeSetEditionEnum.NotKnown);
}
