namespace Galvelin.Connect.Aladdin.Services;

/// <summary>
/// Sorts encounter kinds into three disjoint groups. NotKnown, and any kind not listed in one of
/// the three methods, belongs to none of them, so callers must handle "none of the three".
/// </summary>
public static class EncounterTypeEnumExtensions
{
  /// <summary>
  /// Only Inpatient and DayCase count as inpatient. A new inpatient kind must be added here, or
  /// it will be treated as neither inpatient nor emergency.
  /// </summary>
  public static bool IsInpatient(this EncounterTypeEnum encounterType) =>
    encounterType == EncounterTypeEnum.Inpatient || encounterType == EncounterTypeEnum.DayCase;

  public static bool IsEmergency(this EncounterTypeEnum encounterType) =>
    encounterType == EncounterTypeEnum.Emergency;

  public static bool IsOutpatient(this EncounterTypeEnum encounterType) =>
    encounterType == EncounterTypeEnum.Outpatient || encounterType == EncounterTypeEnum.HomeHealthCare || encounterType == EncounterTypeEnum.PrimaryHealthCare;
}
