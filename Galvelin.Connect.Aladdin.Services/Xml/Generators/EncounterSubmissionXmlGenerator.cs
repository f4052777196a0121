/*
 * Builds the XML payload for an encounter-submission transaction. GenerateXmlDocument accepts only
 * a KsaPostOfficeTransaction and takes the document that the base class's CreateXmlDocument
 * produces. It then appends one Encounter element per root object under that document's root. Each
 * Encounter gets its field elements first, then one Diagnosis child per diagnosis, then one
 * Activity child per activity. The three private builders each return a new, unattached element
 * and share no state. GenerateXml returns the base class's string form of the payload as UTF-8
 * bytes.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Humanizer;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Connect.Aladdin.Transactions;
using Galvelin.Connect.Services;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Aladdin.Services.Xml.Generators
{
    public class EncounterSubmissionXmlGenerator : Galvelin.Connect.Services.Repositories.Xml.Generators.XmlGeneratorBase
    {
        /// <summary>
        /// Message of the exception thrown when the transaction's RootObjects fails the
        /// IsNullOrEmpty check, so no document is returned for it.
        /// </summary>
        protected const string TRANSACTION_HAS_NO_ENCOUNTER = "Transaction has no encounter.";

        public EncounterSubmissionXmlGenerator(string callerProductName)
            : base(callerProductName)
        {
        }

        /// <summary>
        /// Encodes the string from the base class's GenerateXmlAsString as UTF-8, so any character
        /// outside ASCII takes more than one byte in the result.
        /// </summary>
        public override byte[] GenerateXml(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null)
        {
            string xmlAsString = this.GenerateXmlAsString(transaction, originalTransaction);
            return Encoding.UTF8.GetBytes(xmlAsString);
        }

        protected override XDocument GenerateXmlDocument(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null)
        {
            transaction.ThrowIfNull("transaction");

            var ksaTransaction = transaction as KsaPostOfficeTransaction;

            // The as-cast result is used only after this type check, so a non-KSA transaction
            // stops here with a message naming its runtime type.
            if (!(transaction is KsaPostOfficeTransaction))
                throw new Exception(string.Format("Unable to generate {0} transaction from object of type {1}.", transaction.TransactionType.Value.ToTransactionTypeAsString(), transaction.GetType()));

            // The document and its root element come from the base class; encounters are appended
            // under whatever root it creates, so a null document or a missing root is rejected
            // first.
            XDocument data = this.CreateXmlDocument(transaction, originalTransaction);

            if (data == null)
            {
                throw new NullReferenceException("Xml document is null.");
            }

            if (data.Root == null)
            {
                throw new NullReferenceException("Xml document is created without root.");
            }

            // This check runs after the base document is built: a null or empty RootObjects throws
            // instead of returning a document with no Encounter elements.
            if (ksaTransaction.RootObjects.IsNullOrEmpty())
            {
                throw new Exception(TRANSACTION_HAS_NO_ENCOUNTER);
            }

            foreach (var encounter in ksaTransaction.RootObjects)
            {
                // The encounter element is attached to the root before its children are added.
                // LINQ to XML adds an element that has no parent by reference, so the later Add
                // calls still land inside the document.
                XElement encounterNode = CreateEncounterNode(encounter);
                data.Root.Add(encounterNode);

                // Diagnoses are appended before activities, so each Encounter holds its fields,
                // then all Diagnosis elements, then all Activity elements.
                if (encounter.HasDiagnosis())
                {
                    foreach (KsaDiagnosis diagnosis in encounter.Diagnoses)
                    {
                        XElement diagnosisNode = CreateDiagnosisNode(diagnosis);
                        encounterNode.Add(diagnosisNode);
                    }
                }

                if (encounter.HasActivity())
                {
                    foreach (KsaActivity activity in encounter.Activities)
                    {
                        XElement activityNode = CreateActivityNode(activity);
                        encounterNode.Add(activityNode);
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Writes the encounter fields in a fixed element order. Id, ProviderCode, ProviderType,
        /// PatientId, PatientPrimaryEligibility, BirthDate, Gender, Type and End are always
        /// emitted. Every other field is left out when its string is blank, its enum is NotSet or
        /// its value is absent. Coded fields are written either as Humanizer text or as their
        /// integer value, depending on the field.
        /// </summary>
        private XElement CreateEncounterNode(KsaRootObject encounter)
        {
            var encounterNode = new XElement("Encounter");

            encounterNode.Add(new XElement("Id", encounter.Id));
            encounterNode.Add(new XElement("ProviderCode", encounter.ProviderCode));
            // Humanize turns an enum member name into spaced words: a member named FirstSecond
            // would be written "First second", unless the member carries a description attribute.
            encounterNode.Add(new XElement("ProviderType", encounter.ProviderType.Value.Humanize()));
            if (!string.IsNullOrWhiteSpace(encounter.NationalId))
            {
                encounterNode.Add(new XElement("NationalId", encounter.NationalId));
            }
            encounterNode.Add(new XElement("PatientId", encounter.PatientId));
            // Passing null as content yields an empty element, so NotSet still produces an empty
            // PatientPrimaryEligibility element rather than leaving it out.
            encounterNode.Add(new XElement("PatientPrimaryEligibility", encounter.PatientPrimaryEligibility == PatientPrimaryEligibiltyEnum.NotSet ? null : encounter.PatientPrimaryEligibility.Value.Humanize()));
            // Birth date uses the date-only pattern of day, month and four-digit year; the later
            // timestamp fields add a 24-hour HH:mm time.
            encounterNode.Add(new XElement("BirthDate", encounter.BirthDate.Value.ToFormattedString("dd/MM/yyyy")));
            if (!string.IsNullOrWhiteSpace(encounter.BirthCountry))
            {
                encounterNode.Add(new XElement("BirthCountry", encounter.BirthCountry));
            }
            encounterNode.Add(new XElement("Gender", encounter.Gender.Value.Humanize()));
            if (!string.IsNullOrWhiteSpace(encounter.Nationality))
            {
                encounterNode.Add(new XElement("Nationality", encounter.Nationality));
            }
            if (!string.IsNullOrWhiteSpace(encounter.ResidenceCountry))
            {
                encounterNode.Add(new XElement("ResidenceCountry", encounter.ResidenceCountry));
            }
            if (!string.IsNullOrWhiteSpace(encounter.ResidenceCity))
            {
                encounterNode.Add(new XElement("ResidenceCity", encounter.ResidenceCity));
            }
            if (encounter.Religion != ReligionEnum.NotSet)
            {
                // Religion, like most coded fields below, is written as the enum's integer value,
                // not its name; MaritalStatus is the only conditionally written coded field
                // emitted as Humanizer text.
                encounterNode.Add(new XElement("Religion", (int)encounter.Religion.Value));
            }
            if (encounter.PilgrimType != PilgrimTypeEnum.NotSet)
            {
                encounterNode.Add(new XElement("PilgrimType", (int)encounter.PilgrimType.Value));
            }
            if (encounter.MaritalStatus != MaritalStatusEnum.NotSet)
            {
                encounterNode.Add(new XElement("MaritalStatus", encounter.MaritalStatus.Value.Humanize()));
            }
            if (encounter.Occupation != OccupationEnum.NotSet)
            {
                encounterNode.Add(new XElement("Occupation", (int)encounter.Occupation.Value));
            }
            if (!string.IsNullOrWhiteSpace(encounter.MobileNumber))
            {
                encounterNode.Add(new XElement("MobileNumber", encounter.MobileNumber));
            }
            // Type is always present: NotSet writes an empty Type element instead of skipping it,
            // and any other value writes its integer code.
            encounterNode.Add(encounter.Type == EncounterTypeEnum.NotSet ?
                new XElement("Type") :
                new XElement("Type", (int)encounter.Type.Value));

            if (encounter.AdmissionType != AdmissionTypeEnum.NotSet)
            {
                encounterNode.Add(new XElement("AdmissionType", (int)encounter.AdmissionType.Value));
            }
            if (encounter.ServiceEventType != ServiceEventTypeEnum.NotSet)
            {
                encounterNode.Add(new XElement("ServiceEventType", (int)encounter.ServiceEventType.Value));
            }
            if (encounter.CareType != CareTypeEnum.NotSet)
            {
                encounterNode.Add(new XElement("CareType", (int)encounter.CareType.Value));
            }

            // Start is optional, while End below is written unconditionally, so every Encounter
            // carries an End element.
            if (encounter.Start.Value.HasValue)
            {
                encounterNode.Add(new XElement("Start", encounter.Start.Value.ToFormattedString("dd/MM/yyyy HH:mm")));
            }
            encounterNode.Add(new XElement("End", encounter.End.Value.ToFormattedString("dd/MM/yyyy HH:mm")));
            if (encounter.TriageDate.Value.HasValue)
            {
                encounterNode.Add(new XElement("TriageDate", encounter.TriageDate.Value.ToFormattedString("dd/MM/yyyy HH:mm")));
            }
            if (encounter.TriageCategory != TriageCategoryEnum.NotSet)
            {
                encounterNode.Add(new XElement("TriageCategory", (int)encounter.TriageCategory.Value));
            }
            if (encounter.EmergencyArrivalCode != EmergencyArrivalCodeEnum.NotSet)
            {
                encounterNode.Add(new XElement("EmergencyArrivalCode", (int)encounter.EmergencyArrivalCode.Value));
            }
            if (encounter.EmergencyServiceStart.Value.HasValue)
            {
                encounterNode.Add(new XElement("EmergencyServiceStart", encounter.EmergencyServiceStart.Value.ToFormattedString("dd/MM/yyyy HH:mm")));
            }
            if (encounter.EmergencyWaitingTime.Value.HasValue)
            {
                encounterNode.Add(new XElement("EmergencyWaitingTime", encounter.EmergencyWaitingTime));
            }
            if (!string.IsNullOrWhiteSpace(encounter.AdmissionSpecialty))
            {
                encounterNode.Add(new XElement("AdmissionSpecialty", encounter.AdmissionSpecialty));
            }
            if (encounter.AdmissionWeight.Value.HasValue)
            {
                encounterNode.Add(new XElement("AdmissionWeight", encounter.AdmissionWeight));
            }
            if (encounter.IntendedLos != IntendedLosEnum.NotSet)
            {
                encounterNode.Add(new XElement("IntendedLos", (int)encounter.IntendedLos.Value));
            }
            if (encounter.LeaveDuration.Value.HasValue)
            {
                encounterNode.Add(new XElement("LeaveDuration", encounter.LeaveDuration));
            }
            if (encounter.DischargeMode != DischargeModeEnum.NotSet)
            {
                encounterNode.Add(new XElement("DischargeMode", (int)encounter.DischargeMode.Value));
            }
            if (encounter.EmergencyDispositionCode != EmergencyDispositionCodeEnum.NotSet)
            {
                encounterNode.Add(new XElement("EmergencyDispositionCode", (int)encounter.EmergencyDispositionCode.Value));
            }
            if (!string.IsNullOrWhiteSpace(encounter.DischargeSpecialty))
            {
                encounterNode.Add(new XElement("DischargeSpecialty", encounter.DischargeSpecialty));
            }
            if (!string.IsNullOrWhiteSpace(encounter.EmergencyMajorDiagnosticBlock))
            {
                encounterNode.Add(new XElement("EmergencyMajorDiagnosticBlock", encounter.EmergencyMajorDiagnosticBlock));
            }
            if (!string.IsNullOrWhiteSpace(encounter.Mdc))
            {
                // The element names MDC and PCCL are upper-case even though the property names are
                // not.
                encounterNode.Add(new XElement("MDC", encounter.Mdc));
            }
            if (encounter.Pccl != PatientClinicalComplexityLevelEnum.NotSet)
            {
                encounterNode.Add(new XElement("PCCL", (int)encounter.Pccl.Value));
            }
            if (encounter.CodeSetEdition != CodeSetEditionEnum.NotSet)
            {
                encounterNode.Add(new XElement("CodeSetEdition", (int)encounter.CodeSetEdition.Value));
            }

            return encounterNode;
        }

        /// <summary>
        /// Builds one Activity element: Id, Type and Code are always present; Quantity and
        /// OrderingClinicianCode appear only when set.
        /// </summary>
        private XElement CreateActivityNode(KsaActivity activity)
        {
            var activityNode = new XElement("Activity");

            activityNode.Add(new XElement("Id", activity.Id));
            // Same rule as the encounter Type: an empty element when NotSet, otherwise the integer
            // code.
            activityNode.Add(activity.Type == ActivityTypeEnum.NotSet ?
                new XElement("Type") :
                new XElement("Type", (int)activity.Type.Value));
            activityNode.Add(new XElement("Code", activity.Code));
            if (activity.Quantity.Value.HasValue)
            {
                activityNode.Add(new XElement("Quantity", activity.Quantity));
            }
            if (!string.IsNullOrWhiteSpace(activity.OrderingClinicianCode))
            {
                activityNode.Add(new XElement("OrderingClinicianCode", activity.OrderingClinicianCode));
            }

            return activityNode;
        }

        /// <summary>
        /// Builds one Diagnosis element, which, unlike Activity, has no Id; Type and Code are
        /// always written, and ConditionOnsetFlag only when it is not NotSet.
        /// </summary>
        private XElement CreateDiagnosisNode(KsaDiagnosis diagnosis)
        {
            var diagnosisNode = new XElement("Diagnosis");

            // An empty Type element when NotSet, otherwise the integer code.
            diagnosisNode.Add(diagnosis.Type == DiagnosisTypeEnum.NotSet ?
                new XElement("Type") :
                new XElement("Type", (int)diagnosis.Type.Value));
            diagnosisNode.Add(new XElement("Code", diagnosis.Code));
            if (diagnosis.ConditionOnsetFlag != ConditionOnsetFlagEnum.NotSet)
            {
                diagnosisNode.Add(new XElement("ConditionOnsetFlag", (int)diagnosis.ConditionOnsetFlag.Value));
            }

            return diagnosisNode;
        }
    }
}
