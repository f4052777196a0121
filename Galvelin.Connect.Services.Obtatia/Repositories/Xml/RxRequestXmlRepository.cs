/*
 * Turns a prescription request XML document into an RxRequestTransaction that holds one
 * ObtatiaRootObject. ParseXml reads the header through the base class, then the Prescription
 * element's own fields. It hands the Patient, Encounter, Diagnosis and Activity children to
 * private helpers that fill the same root object, and ParseActivities in turn calls
 * ParseObservations for each activity. Each value is taken as raw element text and passed to a
 * ToSourceable conversion extension, so an absent element reaches the converter as a null string.
 * Fields read with SingleOrDefault throw when an element repeats, while diagnosis and observation
 * fields keep the first match.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Repositories.Xml;

#endregion

namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml
{
    using Extensions;

    /// <summary>
    /// Declares no fields of its own, and every parse builds new transaction objects, so nothing
    /// carries over between calls.
    /// </summary>
    internal class RxRequestXmlRepository : XmlRepositoryBase
    {
        /// <summary>
        /// Returns a transaction even when Prescription is missing; in that case it carries the
        /// header and one empty root object.
        /// </summary>
        public override PostOfficeTransaction ParseXml(XDocument xmlDocument)
        {
            // Checked before the document is first used, since ParseHeader and the Root lookup
            // both dereference it.
            xmlDocument.ThrowIfNull("xmlDocument");

            var rxRequestTransaction = new RxRequestTransaction();
            // Header parsing comes from XmlRepositoryBase and runs before the body, whether or not
            // a Prescription element exists.
            ParseHeader(xmlDocument, rxRequestTransaction);

            var prescriptionElement = xmlDocument.Root.Element("Prescription");

            // The root object is attached before the null check below, so callers always find
            // exactly one root object in the transaction.
            var prescription = new ObtatiaRootObject();
            rxRequestTransaction.AddRootObject(prescription);

            if (prescriptionElement == null)
            {
                return rxRequestTransaction;
            }

            // SingleOrDefault gives null for a missing ID element but throws
            // InvalidOperationException if two ID elements appear, so a duplicated child aborts
            // the whole parse; the same holds for every field read this way.
            prescription.Id = prescriptionElement.Elements("ID")
                .Select(x => x.Value)
                .SingleOrDefault().ToSourceableString();

            // prescription type
            prescription.PrescriptionType = prescriptionElement.Elements("Type")
                .Select(x => x.Value)
                .SingleOrDefault().ToSourceablePrescriptionType();

            prescription.PayerId = prescriptionElement.Elements("PayerID")
                .Select(x => x.Value)
                .SingleOrDefault().ToSourceableString();

            // Prescriber ID
            prescription.Clinician = prescriptionElement.Elements("Clinician")
                .Select(x => x.Value)
                .SingleOrDefault()
                .ToSourceableString();

            // Element returns only the first Patient or Encounter child, while Diagnosis and
            // Activity are read as sequences, so a prescription may carry many of those but at
            // most one patient and one encounter are parsed.
            ParsePatient(prescription, prescriptionElement.Element("Patient"));
            ParseEncounters(prescription, prescriptionElement.Element("Encounter"));
            ParseDiagnoses(prescription, prescriptionElement.Elements("Diagnosis"));
            ParseActivities(prescription, prescriptionElement.Elements("Activity"));

            return rxRequestTransaction;
        }

        /// <summary>
        /// Writes straight into prescription.Member, so the root object must already have a
        /// non-null Member; a missing Patient element leaves it untouched.
        /// </summary>
        private void ParsePatient(ObtatiaRootObject prescription, XElement patientElement)
        {
            if (patientElement == null)
            {
                return;
            }

            prescription.Member.Id = patientElement.Elements("MemberID")
                .Select(x => x.Value)
                .SingleOrDefault()
                .ToSourceableString();

            prescription.Member.EmiratesIdNumber = patientElement.Elements("EmiratesIDNumber")
                .Select(x => x.Value)
                .SingleOrDefault()
                .ToSourceableString();

            // Uses the day-first date-only pattern dd/MM/yyyy, so text with the month first or
            // with a time part does not fit this format.
            prescription.Member.BirthDate = patientElement.Elements("DateOfBirth")
                .Select(x => x.Value)
                .SingleOrDefault()
                .ToSourceableNullableDateTime("dd/MM/yyyy");

            // Weight goes through the nullable int converter, while the activity amounts below use
            // nullable decimal converters.
            prescription.Member.Weight = patientElement.Elements("Weight")
                .Select(x => x.Value)
                .SingleOrDefault()
                .ToSourceableNullableInt();

            prescription.Member.Email = patientElement.Elements("Email")
                .Select(x => x.Value)
                .SingleOrDefault()
                .ToSourceableString();
        }

        // encounters
        private void ParseEncounters(ObtatiaRootObject prescription, XElement encounterElement)
        {
            if (encounterElement == null)
            {
                return;
            }

            // At most one ObtatiaEncounter is created per prescription, and only when the
            // Encounter element exists.
            var encounter = new ObtatiaEncounter();
            prescription.AddEncounter(encounter);

            encounter.FacilityId = encounterElement.Elements("FacilityID")
                            .Select(x => x.Value)
                            .SingleOrDefault()
                            .ToSourceableString();

            encounter.Type = encounterElement.Elements("Type")
                .Select(x => x.Value)
                .SingleOrDefault()
                .ToSourceableEncounterType();
        }

        /// <summary>
        /// Each Activity child becomes its own ObtatiaActivity, added in document order before its
        /// fields are set.
        /// </summary>
        private void ParseActivities(ObtatiaRootObject prescription, IEnumerable<XElement> activityElements)
        {
            if (activityElements == null)
            {
                return;
            }

            foreach (var activityElement in activityElements)
            {
                var activity = new ObtatiaActivity();
                prescription.AddActivity(activity);

                activity.Id = activityElement.Elements("ID")
                   .Select(x => x.Value)
                   .SingleOrDefault()
                   .ToSourceableString();

                // Start carries a time: dd/MM/yyyy HH:mm expects a 24-hour clock with the day
                // before the month, unlike the date-only DateOfBirth pattern.
                activity.Start = activityElement.Elements("Start")
                    .Select(x => x.Value)
                    .SingleOrDefault()
                    .ToSourceableNullableDateTime("dd/MM/yyyy HH:mm");

                activity.Type = activityElement.Elements("Type")
                    .Select(x => x.Value)
                    .SingleOrDefault()
                    .ToSourceableActivityType();

                activity.Code = activityElement.Elements("Code")
                    .Select(x => x.Value)
                    .SingleOrDefault()
                    .ToSourceableString();

                activity.Quantity = activityElement.Elements("Quantity")
                    .Select(x => x.Value)
                    .SingleOrDefault()
                    .ToSourceableNullableDecimal();

                activity.Duration = activityElement.Elements("Duration")
                    .Select(x => x.Value)
                    .SingleOrDefault()
                    .ToSourceableNullableDecimal();

                activity.Refills = activityElement.Elements("Refills")
                    .Select(x => x.Value)
                    .SingleOrDefault()
                    .ToSourceableNullableDecimal();

                // Element names are matched exactly, so this reads the RoutOfAdmin element as that
                // name stands.
                activity.RouteOfAdministration = activityElement.Elements("RoutOfAdmin")
                    .Select(x => x.Value)
                    .SingleOrDefault()
                    .ToSourceableString();

                activity.Instructions = activityElement.Elements("Instructions")
                    .Select(x => x.Value)
                    .SingleOrDefault()
                    .ToSourceableString();

                // The three frequency fields sit under an optional Frequency element; when it is
                // absent they keep whatever values a new ObtatiaActivity starts with.
                var frequencyElement = activityElement.Element("Frequency");
                if (frequencyElement != null)
                {
                    activity.UnitPerFrequency = frequencyElement.Elements("UnitPerFrequency")
                        .Select(x => x.Value)
                        .SingleOrDefault()
                        .ToSourceableNullableDecimal();

                    activity.FrequencyValue = frequencyElement.Elements("FrequencyValue")
                        .Select(x => x.Value)
                        .SingleOrDefault()
                        .ToSourceableNullableDecimal();

                    activity.FrequencyType = frequencyElement.Elements("FrequencyType")
                        .Select(x => x.Value)
                        .SingleOrDefault()
                        .ToSourceableFrequencyType();
                }

                // Observations belong to the activity rather than the prescription, so each
                // activity gets its own list built from its own Observation children.
                ParseObservations(activity, activityElement.Elements("Observation"));
            }
        }

        // diagnoses
        private void ParseDiagnoses(ObtatiaRootObject prescription, IEnumerable<XElement> diagnosisElements)
        {
            if (diagnosisElements == null)
            {
                return;
            }

            // Diagnoses use FirstOrDefault, so a repeated Type or Code child is tolerated and only
            // the first value is kept, unlike the single-valued reads elsewhere.
            foreach (var diagnosisElement in diagnosisElements)
            {
                var diagnosis = new ObtatiaDiagnosis();
                prescription.AddDiagnosis(diagnosis);

                diagnosis.Type = diagnosisElement.Elements("Type")
                    .Select(x => x.Value)
                    .FirstOrDefault()
                    .ToSourceableObtatiaDiagnosisType();

                diagnosis.Code = diagnosisElement.Elements("Code")
                    .Select(x => x.Value)
                    .FirstOrDefault()
                    .ToSourceableString();
            }
        }

        /// <summary>
        /// Called once per activity from ParseActivities; like diagnoses, each field takes the
        /// first matching child and ignores any later duplicates.
        /// </summary>
        private void ParseObservations(ObtatiaActivity activity, IEnumerable<XElement> observationElements)
        {
            if (observationElements == null)
            {
                return;
            }

            foreach (var observationElement in observationElements)
            {
                var observation = new ObtatiaObservation();
                activity.AddObservation(observation);

                observation.Type = observationElement.Elements("Type")
                    .Select(x => x.Value)
                    .FirstOrDefault()
                    .ToSourceableObtatiaObservationType();

                observation.Code = observationElement.Elements("Code")
                    .Select(x => x.Value)
                    .FirstOrDefault()
                    .ToSourceableString();

                // Value and ValueType are both stored as plain strings, so Value is not converted
                // according to its ValueType here.
                observation.Value = observationElement.Elements("Value")
                    .Select(x => x.Value)
                    .FirstOrDefault()
                    .ToSourceableString();

                observation.ValueType = observationElement.Elements("ValueType")
                    .Select(x => x.Value)
                    .FirstOrDefault()
                    .ToSourceableString();
            }
        }
    }
}
