/*
 * Turns a claim-submission XML document into a ClaimSubmissionTransaction. ParseXml reads the
 * header, then builds one DohRootObject per Claim child of the root and fills its member, VAT,
 * encounters, diagnoses, activities, resubmission and contract from that element. Header, claim
 * basics, diagnoses, activity basics and observations are parsed through XmlRepositoryBase, while
 * this class adds encounter parsing and the claim-specific activity fields. Each scalar field
 * takes the text of the first child element with the matching name, so any repeated children are
 * ignored. For medication activities, a patient share is derived from a matching observation once
 * that activity's observations are parsed.
 */
using Galvelin.Common.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Galvelin.Connect.Services.Repositories.Xml
{
    /// <summary>
    /// XML repository for loading claim submission transactions from new-style Doh XML files.
    /// </summary>
    /// <seealso cref="Galvelin.Connect.Services.Repositories.Xml.XmlRepositoryBase" />
    internal class ClaimSubmissionXmlRepository : XmlRepositoryBase
    {
        #region Overrides

        /// <summary>
        /// Parse a Doh XML document and extract the contents as a transaction.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <returns>A <see cref="PostOfficeTransaction">transaction</see>.</returns>
        public override PostOfficeTransaction ParseXml(XDocument xmlDocument)
        {
            // Guards the argument so nothing is built from a null document.
            xmlDocument.ThrowIfNull("xmlDocument");

            #region Classes

            // A single transaction collects every claim in the document. When there are no Claim
            // elements it is still returned, carrying only the header.
            var claimSubmissionTransaction = new ClaimSubmissionTransaction();

            #endregion

            #region Header

            this.ParseHeader(xmlDocument, claimSubmissionTransaction);

            #endregion

            #region Claims

            // Only direct children of the root named Claim are read. Each one becomes its own root
            // object, added in document order.
            foreach (var xElement in xmlDocument.Root.Elements(ClaimXmlNodes.NODE_CLAIM))
            {
                // Classes

                var claim = new DohRootObject();    // HAAD Claim
                // The base parser fills the common claim fields first. The lines below then add
                // the member ID, Emirates ID and VAT values read from the same claim element.
                this.ParseClaim(xElement, claim);

                // "MemberID" node

                claim.Member.Id = xElement.Elements(ClaimXmlNodes.NODE_MEMBER_ID).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                
                // "EmiratesIDNumber" node

                claim.Member.EmiratesIdNumber = xElement.Elements(ClaimXmlNodes.NODE_EMIRATES_ID_NUMBER).Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // "VAT" node

                claim.Vat = xElement.Elements(DohClaimXmlNodes.NODE_VAT).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();

                // Add node

                claimSubmissionTransaction.AddRootObject(claim);

                // "Encounter" nodes

                this.ParseEncounters(claim, xElement.Elements(EncounterXmlNodes.NODE_ENCOUNTER));

                // "Diagnoses" node (should occur at least once)

                this.ParseDiagnoses(claim, xElement.Elements(DiagnosisXmlNodes.NODE_DIAGNOSIS));

                // "Activities" node (should occur at least once)

                this.ParseActivities(claim, xElement.Elements(ActivityXmlNodes.NODE_ACTIVITY));

                // "Resubmission" node

                this.ParseResubmission(claim, xElement.Element(ResubmissionXmlNodes.NODE_RESUBMISSION));

                // "Contract" node

                this.ParseContract(claim, xElement.Element(ContractXmlNodes.NODE_CONTRACT));
            }

            #endregion

            return claimSubmissionTransaction;
        }

        #endregion

        #region Sections

        /// <summary>
        /// Creates one DohEncounter per Encounter element and adds it to the claim only after all
        /// its fields are set. Start and End are parsed with the base class's day-month-year
        /// hour-minute format, and EligibilityIDPayer is looked up by a literal name rather than a
        /// node constant.
        /// </summary>
        private void ParseEncounters(DohRootObject claim, IEnumerable<XElement> encounterElements)
        {
            // Elements() yields an empty sequence rather than null, so this guard only applies
            // when a caller passes null directly.
            if (encounterElements == null) return;

            // "Encounter" node

            foreach (var node in encounterElements)
            {
                var encounter = new DohEncounter();

                // "FacilityID" node

                encounter.FacilityId = node.Elements(EncounterXmlNodes.NODE_FACILITY_ID).Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // "Type" node

                encounter.Type = node.Elements(EncounterXmlNodes.NODE_TYPE).Select(x => x.Value).FirstOrDefault().ToSourceableEncounterType();

                // "PatientID" node

                encounter.PatientId = node.Elements(EncounterXmlNodes.NODE_PATIENT_ID).Select(x => x.Value).FirstOrDefault().ToSourceableString();
                
                // "EligibilityIDPayer" node

                encounter.EligibilityIdPayer = node.Elements("EligibilityIDPayer").Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // "Start" node

                encounter.Start = node.Elements(EncounterXmlNodes.NODE_START).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime(DATE_TIME_FORMAT_DD_MM_YYYY_H_MM);

                // "End" node

                encounter.End = node.Elements(EncounterXmlNodes.NODE_END).Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime(DATE_TIME_FORMAT_DD_MM_YYYY_H_MM);

                // "StartType" node

                encounter.StartType = node.Elements(EncounterXmlNodes.NODE_START_TYPE).Select(x => x.Value).FirstOrDefault().ToSourceableDohEncounterStartType();

                // "EndType" node

                encounter.EndType = node.Elements(EncounterXmlNodes.NODE_END_TYPE).Select(x => x.Value).FirstOrDefault().ToSourceableEncounterEndType();

                // "TransferSource" node

                encounter.TransferSource = node.Elements(EncounterXmlNodes.NODE_TRANSFER_SOURCE).Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // "TransferDestination" node

                encounter.TransferDestination = node.Elements(EncounterXmlNodes.NODE_TRANSFER_DESTINATION).Select(x => x.Value).FirstOrDefault().ToSourceableString();

                // Add node

                claim.AddEncounter(encounter);
            }
        }

        /// <summary>
        /// Builds a DohActivity per Activity element. The base ParseActivity fills the shared
        /// fields, and this method adds VAT and VATPercent and attaches the activity to the claim.
        /// It then parses the activity's observations and, for medications, may set the patient
        /// share from them.
        /// </summary>
        private void ParseActivities(DohRootObject claim, IEnumerable<XElement> activityElements)
        {
            if (activityElements == null) return;

            // "Activity" node

            foreach (var xElement in activityElements)
            {
                var activity = new DohActivity { };
                this.ParseActivity(xElement, activity);
            
                // "VAT" node

                activity.Vat = xElement.Elements("VAT").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();

                // "VATPercent" node

                activity.VatPercent = xElement.Elements("VATPercent").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();

                // Add node

                claim.AddActivity(activity);

                // "Observation" node(s)

                this.ParseObservations(activity, xElement.Elements(ObservationXmlNodes.NODE_OBSERVATION));
            
                // Calculated patient share from observation(s) (where the drug patient-share value exists)
                if (activity.Type == ActivityTypeEnum.Medication)
                {
                    // This query depends on ParseObservations having already run for this
                    // activity. Each code is upper-cased and stripped of spaces before Clear is
                    // applied, so "Drug Patient Share" becomes "DRUGPATIENTSHARE" ahead of that
                    // last step. Observations with a null code are skipped, and only the first
                    // match is used.
                    var observation = (from x in activity.Observations
                                       where (x.Code.Value == null ? null : x.Code.Value.ToUpper().Replace(" ", string.Empty).Clear()) == "DRUGPATIENTSHARE"
                                       select x).FirstOrDefault();
                    // With no matching observation the share stays null; otherwise the
                    // observation's value text is converted to a nullable decimal.
                    var patientShare = observation == null ? null : observation.Value.Value.ToNullableDecimal();
                    // If the conversion yields null, the activity's existing patient share is left
                    // as it was.
                    if (patientShare != null)
                    {
                        // Keeps the observation's raw value text as the source alongside the
                        // parsed decimal, replacing any patient share set earlier for this
                        // activity.
                        activity.PatientShare = new Galvelin.Common.Primitives.Sourceable<string, decimal?>(observation.Value.Source, patientShare);
                    }
                }
            }
        }

        #endregion
    }
}
