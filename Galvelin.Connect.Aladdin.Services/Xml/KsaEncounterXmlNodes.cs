/*
 * Compile-time string constants naming the Encounter XML element and its child elements, one per
 * field, so that each element name is spelled in one place. XML names are case-sensitive, so each
 * value must match the element text exactly.
 */
namespace Galvelin.Connect.Aladdin.Services.Xml;

public class KsaEncounterXmlNodes
{
  public const string NODE_ENCOUNTER = "Encounter";
  public const string NODE_ADMISSION_TYPE = "AdmissionType";
  public const string NODE_ADMISSION_SPECIALTY = "AdmissionSpecialty";
  public const string NODE_ADMISSION_WEIGHT = "AdmissionWeight";
  public const string NODE_BIRTH_COUNTRY = "BirthCountry";
  public const string NODE_BIRTH_DATE = "BirthDate";
  public const string NODE_CARE_TYPE = "CareType";
  public const string NODE_DEATH_CAUSE = "DeathCause";
  public const string NODE_DISCHARGE_MODE = "DischargeMode";
  public const string NODE_DISCHARGE_SPECIALTY = "DischargeSpecialty";
  public const string NODE_SERVICE_EVENT_TYPE = "ServiceEventType";
  public const string NODE_EMERGENCY_ARRIVAL_CODE = "EmergencyArrivalCode";
  public const string NODE_EMERGENCY_DISPOSITION_CODE = "EmergencyDispositionCode";
  public const string NODE_EMERGENCY_MAJOR_DIAGNOSTIC_BLOCK = "EmergencyMajorDiagnosticBlock";
  public const string NODE_EMERGENCY_SERVICE_START = "EmergencyServiceStart";
  public const string NODE_EMERGENCY_WAITING_TIME = "EmergencyWaitingTime";
  public const string NODE_END = "End";
  public const string NODE_GENDER = "Gender";
  /// <summary>
  /// Id, and Type below, hold the same text as the Id and Type constants in the activity and
  /// diagnosis classes. A search by name alone cannot tell which record such an element belongs to,
  /// so the lookup must be scoped to its parent element.
  /// </summary>
  public const string NODE_ID = "Id";
  public const string NODE_INTENDED_LOS = "IntendedLos";
  public const string NODE_LEAVE_DURATION = "LeaveDuration";
  public const string NODE_MARITAL_STATUS = "MaritalStatus";
  /// <summary>
  /// MDC and PCCL are all capitals, unlike the other names, so a lookup spelled in Pascal case,
  /// such as Mdc, would not find the element.
  /// </summary>
  public const string NODE_MDC = "MDC";
  public const string NODE_MOBILE_NUMBER = "MobileNumber";
  public const string NODE_MORPHOLOGY = "Morphology";
  public const string NODE_NATIONAL_ID = "NationalId";
  public const string NODE_NATIONALITY = "Nationality";
  public const string NODE_OCCUPATION = "Occupation";
  public const string NODE_PATIENT_ID = "PatientId";
  public const string NODE_PATIENT_PRIMARY_ELIGIBILITY = "PatientPrimaryEligibility";
  public const string NODE_PCCL = "PCCL";
  public const string NODE_PILGRIM_TYPE = "PilgrimType";
  public const string NODE_PROVIDER_CODE = "ProviderCode";
  public const string NODE_PROVIDER_DRG_CODE = "ProviderDrgCode";
  public const string NODE_PROVIDER_TYPE = "ProviderType";
  public const string NODE_RELIGION = "Religion";
  public const string NODE_RESIDENCE_CITY = "ResidenceCity";
  public const string NODE_RESIDENCE_COUNTRY = "ResidenceCountry";
  public const string NODE_START = "Start";
  public const string NODE_SYSTEM_DRG_CODE = "SystemDrgCode";
  public const string NODE_TRIAGE_CATEGORY = "TriageCategory";
  public const string NODE_TRIAGE_DATE = "TriageDate";
  public const string NODE_TYPE = "Type";
  public const string NODE_CODE_SET_EDITION = "CodeSetEdition";
}
