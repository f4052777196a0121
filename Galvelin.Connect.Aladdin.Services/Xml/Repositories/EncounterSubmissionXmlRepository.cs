/*
 * Turns an XML encounter submission into a KsaPostOfficeTransaction. ParseXml creates the
 * transaction and lets the inherited ParseHeader fill it. It then maps each Encounter child of the
 * root to a KsaRootObject. That encounter's Activity and Diagnosis children are mapped by
 * ParseActivities and ParseDiagnoses and attached to it before it is added to the transaction. So
 * the returned transaction holds the encounters in document order, with their children already in
 * place, and each field is taken from the text of the first child element of the matching name
 * through a ToSourceable conversion.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Aladdin.Transactions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Aladdin.Services.Xml.Repositories
{
    /// <summary>
    /// KsaXmlRepositoryFactory returns this repository for EncounterSubmission transactions; it
    /// overrides only ParseXml from XmlRepositoryBase.
    /// </summary>
    public class EncounterSubmissionXmlRepository : XmlRepositoryBase
    {
        public override PostOfficeTransaction ParseXml(XDocument xmlDocument)
        {
            // The argument is checked before anything reads from it, since both ParseHeader and
            // the encounter loop dereference it.
            xmlDocument.ThrowIfNull("xmlDocument");

            var postOfficeTransaction = new KsaPostOfficeTransaction();
            // ParseHeader is inherited and fills the same transaction object that the encounters
            // are added to below.
            ParseHeader(xmlDocument, postOfficeTransaction);

            // Only direct children of the root named Encounter are taken. Because the names carry
            // no namespace, elements in a default namespace would not match, and a root without
            // Encounter children yields a transaction with no root objects.
            foreach (var xEncounter in xmlDocument.Root.Elements("Encounter"))
            {
                // Each property reads the first child of that name: FirstOrDefault gives null when
                // the element is absent, and later duplicates are ignored. Names match
                // case-sensitively, which is why MDC and PCCL are spelled in capitals unlike their
                // properties. BirthDate expects a day/month/year date only, while End, Start,
                // EmergencyServiceStart and TriageDate also expect 24-hour hours and minutes after
                // the date.
                var rootObject = new KsaRootObject
                {
                    AdmissionType = xEncounter.Elements("AdmissionType").Select(x => x.Value).FirstOrDefault().ToSourceableAdmissionType(),
                    AdmissionSpecialty = xEncounter.Elements("AdmissionSpecialty").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    AdmissionWeight = xEncounter.Elements("AdmissionWeight").Select(x => x.Value).FirstOrDefault().ToSourceableNullableInt(),
                    BirthCountry = xEncounter.Elements("BirthCountry").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    BirthDate = xEncounter.Elements("BirthDate").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy"),
                    CareType = xEncounter.Elements("CareType").Select(x => x.Value).FirstOrDefault().ToSourceableCareType(),
                    DischargeMode = xEncounter.Elements("DischargeMode").Select(x => x.Value).FirstOrDefault().ToSourceableDischargeModeEnum(),
                    DischargeSpecialty = xEncounter.Elements("DischargeSpecialty").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    EmergencyArrivalCode = xEncounter.Elements("EmergencyArrivalCode").Select(x => x.Value).FirstOrDefault().ToSourceableEmergencyArrivalCode(),
                    EmergencyDispositionCode = xEncounter.Elements("EmergencyDispositionCode").Select(x => x.Value).FirstOrDefault().ToSourceableEmergencyDispositionCode(),
                    EmergencyMajorDiagnosticBlock = xEncounter.Elements("EmergencyMajorDiagnosticBlock").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    End = xEncounter.Elements("End").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy HH:mm"),
                    EmergencyServiceStart = xEncounter.Elements("EmergencyServiceStart").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy HH:mm"),
                    EmergencyWaitingTime = xEncounter.Elements("EmergencyWaitingTime").Select(x => x.Value).FirstOrDefault().ToSourceableNullableInt(),
                    CodeSetEdition = xEncounter.Elements("CodeSetEdition").Select(x => x.Value).FirstOrDefault().ToSourceableCodeSetEdition(),
                    Gender = xEncounter.Elements("Gender").Select(x => x.Value).FirstOrDefault().ToSourceableGender(),
                    Id = xEncounter.Elements("Id").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    IntendedLos = xEncounter.Elements("IntendedLos").Select(x => x.Value).FirstOrDefault().ToSourceableIntendedLos(),
                    LeaveDuration = xEncounter.Elements("LeaveDuration").Select(x => x.Value).FirstOrDefault().ToSourceableNullableInt(),
                    MaritalStatus = xEncounter.Elements("MaritalStatus").Select(x => x.Value).FirstOrDefault().ToSourceableMaritalStatus(),
                    Mdc = xEncounter.Elements("MDC").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    MobileNumber = xEncounter.Elements("MobileNumber").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    NationalId = xEncounter.Elements("NationalId").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    Nationality = xEncounter.Elements("Nationality").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    Occupation = xEncounter.Elements("Occupation").Select(x => x.Value).FirstOrDefault().ToSourceableOccupation(),
                    PatientId = xEncounter.Elements("PatientId").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    PatientPrimaryEligibility = xEncounter.Elements("PatientPrimaryEligibility").Select(x => x.Value).FirstOrDefault().ToSourceablePatientPrimaryEligibilty(),
                    Pccl = xEncounter.Elements("PCCL").Select(x => x.Value).FirstOrDefault().ToSourceablePccl(),
                    PilgrimType = xEncounter.Elements("PilgrimType").Select(x => x.Value).FirstOrDefault().ToSourceablePilgrimType(),
                    ProviderCode = xEncounter.Elements("ProviderCode").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    ProviderType = xEncounter.Elements("ProviderType").Select(x => x.Value).FirstOrDefault().ToSourceableProviderType(),
                    Religion = xEncounter.Elements("Religion").Select(x => x.Value).FirstOrDefault().ToSourceableReligion(),
                    ResidenceCity = xEncounter.Elements("ResidenceCity").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    ResidenceCountry = xEncounter.Elements("ResidenceCountry").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    ServiceEventType = xEncounter.Elements("ServiceEventType").Select(x => x.Value).FirstOrDefault().ToSourceableServiceEventType(),
                    Start = xEncounter.Elements("Start").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy HH:mm"),
                    TriageCategory = xEncounter.Elements("TriageCategory").Select(x => x.Value).FirstOrDefault().ToSourcableTriageCategory(),
                    TriageDate = xEncounter.Elements("TriageDate").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy HH:mm"),
                    Type = xEncounter.Elements("Type").Select(x => x.Value).FirstOrDefault().ToSourcableEncounterType()
                };

                // Children are attached before AddRootObject so the encounter is complete when it
                // enters the transaction. Elements never yields null, so an encounter with no
                // Activity or Diagnosis children simply gets none.
                ParseActivities(rootObject, xEncounter.Elements("Activity"));
                ParseDiagnoses(rootObject, xEncounter.Elements("Diagnosis"));

                postOfficeTransaction.AddRootObject(rootObject);
            }

            return postOfficeTransaction;
        }

        /// <summary>
        /// Appends one KsaActivity per element to the encounter, in document order; Quantity and
        /// Type go through typed converters, while the other fields stay strings.
        /// </summary>
        private void ParseActivities(KsaRootObject encounter, IEnumerable<XElement> activityElements)
        {
            // A null sequence leaves the encounter unchanged instead of failing inside the loop.
            if (activityElements == null)
            {
                return;
            }

            foreach (var xActivity in activityElements)
            {
                // As with encounters, each field comes from the first child of that name, or from
                // null when that child is missing.
                var activity = new KsaActivity
                {
                    Id = xActivity.Elements("Id").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    Code = xActivity.Elements("Code").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    OrderingClinicianCode = xActivity.Elements("OrderingClinicianCode").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    Quantity = xActivity.Elements("Quantity").Select(x => x.Value).FirstOrDefault().ToSourceableNullableInt(),
                    Type = xActivity.Elements("Type").Select(x => x.Value).FirstOrDefault().ToSourcableActivityType()
                };

                encounter.AddActivity(activity);
            }
        }

        /// <summary>
        /// Mirrors ParseActivities for Diagnosis elements, adding one KsaDiagnosis per element with
        /// its code, type and onset flag.
        /// </summary>
        private void ParseDiagnoses(KsaRootObject encounter, IEnumerable<XElement> diagnosisElements)
        {
            if (diagnosisElements == null)
            {
                return;
            }

            foreach (var xDiagnosis in diagnosisElements)
            {
                var diagnosis = new KsaDiagnosis
                {
                    Code = xDiagnosis.Elements("Code").Select(x => x.Value).FirstOrDefault().ToSourceableString(),
                    Type = xDiagnosis.Elements("Type").Select(x => x.Value).FirstOrDefault().ToSourcableDiagnosisType(),
                    ConditionOnsetFlag = xDiagnosis.Elements("ConditionOnsetFlag").Select(x => x.Value).FirstOrDefault().ToSourcableConditionOnsetFlag()
                };

                encounter.AddDiagnosis(diagnosis);
            }
        }
    }
}
