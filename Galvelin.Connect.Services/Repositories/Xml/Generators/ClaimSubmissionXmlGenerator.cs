/*
 * Builds claim submission XML from a ClaimSubmissionTransaction and returns it as UTF-8 bytes. The
 * document comes from the base class and is checked first. Then one claim element per root object
 * is appended to the root, followed in order by its encounters, diagnoses, activities with their
 * observations, resubmission and contract elements. When an original transaction is given, each
 * claim and activity is paired with the item at the same list position in it, and that pair is
 * handed to the base helpers. For drug activities with a patient share, the transaction's own
 * observation list is changed before it is written.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions.Haad;

namespace Galvelin.Connect.Services.Repositories.Xml.Generators
{

    public class ClaimSubmissionXmlGenerator : XmlGeneratorBase
    {
        /// <summary>
        /// Code written on the observation this class adds for a drug's patient share. Upper-cased
        /// and stripped of spaces, it gives the string the filter in GenerateXmlDocument looks for,
        /// so an observation added on an earlier run is replaced rather than duplicated.
        /// </summary>
        private const string DRUG_PATIENT_SHARE_OBSERVATION_CODE = "Drug patient share";
        private const string AED_VALUE_TYPE = "AED";
        /// <summary>
        /// Element names are aliased from ClaimXmlNodes; only the VAT name comes from
        /// DohClaimXmlNodes.
        /// </summary>
        private const string XMLNAME_CLAIM = ClaimXmlNodes.NODE_CLAIM;
        private const string XMLNAME_CLAIM_ID = ClaimXmlNodes.NODE_ID;
        private const string XMLNAME_CLAIM_REF_ID = ClaimXmlNodes.NODE_ID_PAYER;
        private const string XMLNAME_CLAIM_MEMBER_ID = ClaimXmlNodes.NODE_MEMBER_ID;
        private const string XMLNAME_CLAIM_PAYER_ID = ClaimXmlNodes.NODE_PAYER_ID;
        private const string XMLNAME_CLAIM_PROVIDER_ID = ClaimXmlNodes.NODE_PROVIDER_ID;
        private const string XMLNAME_CLAIM_EMIRATES_ID_NUMBER = ClaimXmlNodes.NODE_EMIRATES_ID_NUMBER;
        private const string XMLNAME_CLAIM_GROSS = ClaimXmlNodes.NODE_GROSS;
        private const string XMLNAME_CLAIM_PATIENT_SHARE = ClaimXmlNodes.NODE_PATIENT_SHARE;
        private const string XMLNAME_CLAIM_NET = ClaimXmlNodes.NODE_NET;
        private const string XMLNAME_CLAIM_VAT = DohClaimXmlNodes.NODE_VAT;

        /// <summary>
        /// The product name is only handed to the base class; this class keeps no state of its own.
        /// </summary>
        public ClaimSubmissionXmlGenerator(string callerProductName) : base(callerProductName)
        {
        }

        /// <summary>
        /// The string comes from the base class's GenerateXmlAsString and is encoded as UTF-8
        /// without further changes.
        /// </summary>
        public override byte[] GenerateXml(Transactions.PostOfficeTransaction transaction, Transactions.PostOfficeTransaction originalTransaction = null)
        {
            var xmlString = GenerateXmlAsString(transaction, originalTransaction);
            return Encoding.UTF8.GetBytes(xmlString);
        }

        protected override XDocument GenerateXmlDocument(Transactions.PostOfficeTransaction transaction, Transactions.PostOfficeTransaction originalTransaction = null)
        {
            // Must run before the type check, because the error message there reads
            // TransactionType and GetType() from the transaction.
            transaction.ThrowIfNull("transaction");

            // A transaction of another type becomes null and is rejected with its type name and
            // runtime type in the message.
            var claimSubmissionTransaction = transaction as ClaimSubmissionTransaction;
            if (claimSubmissionTransaction == null)
            {
                throw new Exception(string.Format(ERROR_UNABLE_TO_GENERATE_TRANSACTION, transaction.TransactionType.Value.ToTransactionTypeAsString(), transaction.GetType()));
            }

            // Not checked: a null or differently typed original simply yields null, and every
            // claim is then written without an original to compare against.
            var originalClaimSubmissionTransaction = originalTransaction as ClaimSubmissionTransaction;

            // The claims are appended to the root element, so both a missing document and a
            // missing root are fatal.
            var xmlDocument = CreateXmlDocument(transaction, originalTransaction);
            if (xmlDocument == null)
            {
                throw new NullReferenceException(ERROR_XML_DOCUMENT_IS_NULL);
            }

            if (xmlDocument.Root == null)
            {
                throw new NullReferenceException(XML_CREATED_WITHOUT_ROOT);
            }

            // A null or empty claim list throws, so any document returned holds at least one claim
            // element.
            if ((claimSubmissionTransaction.RootObjects == null) || (claimSubmissionTransaction.RootObjects.Count <= 0))
            {
                throw new Exception(TRANSACTION_HAS_NO_CLAIM);
            }

            foreach (var DohRootObject in claimSubmissionTransaction.RootObjects)
            {
                Galvelin.Connect.DohRootObject originalClaim = null;
                if (originalClaimSubmissionTransaction != null)
                {
                    // Pairing is by position. IndexOf returns the first match, so if one claim
                    // object appears twice, both entries are paired with the same original. If the
                    // original has 2 claims and the transaction has 3, the third gets index 2; 2 -
                    // 1 >= 2 is false, so it gets no original and is written as new.
                    var claimIndex = claimSubmissionTransaction.RootObjects.IndexOf(DohRootObject);
                    originalClaim = (originalClaimSubmissionTransaction.RootObjects.Count - 1 >= claimIndex) ? originalClaimSubmissionTransaction.RootObjects[claimIndex] : null;
                }

                // The claim node is attached to the root before its children are built. Children
                // then follow in the order of the steps below, which sets the element order in the
                // output.
                XElement claimNode = CreateClaimNode(DohRootObject, originalClaim);
                xmlDocument.Root.Add(claimNode);

                if (DohRootObject.HasEncounter())
                {
                    foreach (var encounter in DohRootObject.Encounters)
                    {
                        XElement encounterNode = CreateEncounterNode(encounter);
                        claimNode.Add(encounterNode);
                    }
                }

                if (DohRootObject.HasDiagnosis())
                {
                    foreach (var diagnosis in DohRootObject.Diagnoses)
                    {
                        XElement diagnosisNode = CreateDiagnosisNode(diagnosis);
                        claimNode.Add(diagnosisNode);
                    }
                }

                if (DohRootObject.HasActivity())
                {
                    foreach (var activity in DohRootObject.Activities)
                    {
                        DohActivity originalActivity = null;
                        if (originalClaim != null)
                        {
                            // Same positional pairing as for claims, but against the paired
                            // claim's activities. An activity beyond the end of that list gets no
                            // original.
                            var activityIndex = DohRootObject.Activities.IndexOf(activity);
                            originalActivity = (originalClaim.Activities.Count - 1 >= activityIndex) ? originalClaim.Activities[activityIndex] : null;
                        }

                        var activityNode = CreateActivityNode(activity, true, originalActivity);
                        // Only drug activities whose patient share has a value get the extra
                        // observation; all other activities keep their observations unchanged.
                        if (activity.Type == ActivityTypeEnum.Drug)
                        {
                            if (activity.PatientShare.Value.HasValue)
                            {
                                // Codes are compared upper-cased and without spaces, so "drug
                                // patient share" and "Drug Patient Share" both match, while a null
                                // code does not. ToList materialises the matches first, because
                                // removing items from Observations while a lazy query still
                                // enumerates it would change the collection mid-enumeration.
                                var patientShareObservations = activity.Observations.Where(x => x.Code.Value?.ToUpper().Replace(" ", string.Empty).Clear() == "DRUGPATIENTSHARE").ToList();
                                if (!patientShareObservations.IsNullOrEmpty())
                                {
                                    foreach (var patientShareObservation in patientShareObservations)
                                    {
                                        // This removes items from the caller's transaction, not
                                        // from a copy, so the change remains after generation.
                                        activity.Observations.Remove(patientShareObservation);
                                    }
                                }

                                // The single replacement observation holds the patient share as
                                // text via ToFormattedString(2), with value type AED.
                                activity.AddObservation(new DohObservation()
                                {
                                    Code = DRUG_PATIENT_SHARE_OBSERVATION_CODE.ToSourceableString(),
                                    Type = DohObservationTypeEnum.Text.ToSourceableEnum<DohObservationTypeEnum>(),
                                    Value = activity.PatientShare.Value.ToFormattedString(2).ToSourceableString(),
                                    ValueType = AED_VALUE_TYPE.ToSourceableString()
                                });
                            }
                        }

                        if (activity.HasObservation())
                        {
                            foreach (var observation in activity.Observations)
                            {
                                // CreateObservationNode can return null; those observations are
                                // skipped and not written.
                                var observationNode = CreateObservationNode(observation);
                                if (observationNode != null)
                                {
                                    activityNode.Add(observationNode);
                                }
                            }
                        }

                        // The activity node is attached only after all its observations have been
                        // added to it.
                        claimNode.Add(activityNode);
                    }
                }

                // A resubmission element is written only when HasResubmission is true and the node
                // builder returns a node.
                if (DohRootObject.HasResubmission())
                {
                    var resubmissionNode = CreateResubmissionNode(DohRootObject);
                    if (resubmissionNode != null)
                    {
                        claimNode.Add(resubmissionNode);
                    }
                }
                // A contract element is written only when the package name has a value and
                // CreateContractNode returns a node.
                if(DohRootObject.PackageName.Value != null)
                {
                    var contractNode = CreateContractNode(DohRootObject);
                    if(contractNode != null)
                    {
                        claimNode.Add(contractNode);
                    }
                }
            }

            return xmlDocument;
        }

        /// <summary>
        /// Builds the claim header elements. Gross, Net and VAT go through
        /// AddOrUpdateElementWithComment with the original claim's value; other fields are written
        /// directly.
        /// </summary>
        private XElement CreateClaimNode(DohRootObject claim, DohRootObject originalClaim = null)
        {
            // The update flag depends only on whether a positional original was found, not on
            // whether any value differs.
            bool isUpdate = originalClaim != null;
            XElement claimNode = new XElement(XMLNAME_CLAIM);
            // ID, payer, provider and Emirates ID elements are always written, while payer
            // reference and member ID are written only when their values are not null.
            claimNode.Add(new XElement(XMLNAME_CLAIM_ID, claim.Id));
            if (claim.IdPayer.Value != null)
            {
                claimNode.Add(new XElement(XMLNAME_CLAIM_REF_ID, claim.IdPayer));
            }
            if (claim.Member.Id.Value != null)
            {
                claimNode.Add(new XElement(XMLNAME_CLAIM_MEMBER_ID, claim.Member.Id));
            }
            claimNode.Add(new XElement(XMLNAME_CLAIM_PAYER_ID, claim.PayerId));
            claimNode.Add(new XElement(XMLNAME_CLAIM_PROVIDER_ID, claim.ProviderId));
            claimNode.Add(new XElement(XMLNAME_CLAIM_EMIRATES_ID_NUMBER, claim.Member.EmiratesIdNumber));
            AddOrUpdateElementWithComment(claimNode, claim.Gross.Value, (originalClaim == null) ? null : originalClaim.Gross.Value, XMLNAME_CLAIM_GROSS, isUpdate);
            // Patient share is always written directly, with no original comparison, unlike Gross
            // and Net.
            claimNode.Add(new XElement(XMLNAME_CLAIM_PATIENT_SHARE, claim.PatientShare.Value.ToFormattedString(2)));
            AddOrUpdateElementWithComment(claimNode, claim.Net.Value, (originalClaim == null) ? null : originalClaim.Net.Value, XMLNAME_CLAIM_NET, isUpdate);
            // VAT is written only when it has a value, so claims without VAT have no VAT element.
            if (claim.Vat.Value.HasValue)
            {
                AddOrUpdateElementWithComment(claimNode, claim.Vat.Value, (originalClaim == null) ? null : originalClaim.Vat.Value, XMLNAME_CLAIM_VAT, isUpdate);
            }

            return claimNode;
        }

        /// <summary>
        /// Builds one Encounter element using literal element names. Start and End use
        /// day/month/year with 24-hour time, and enum fields are written as their integer values.
        /// </summary>
        protected XElement CreateEncounterNode(DohEncounter encounter)
        {
            XElement encounterNode = new XElement("Encounter");
            encounterNode.Add(new XElement("FacilityID", encounter.FacilityId));
            // An Unknown type still produces an empty Type element. StartType and EndType, by
            // contrast, are left out entirely when Unknown.
            encounterNode.Add((encounter.Type == EncounterTypeEnum.Unknown) ? new XElement("Type") : new XElement("Type", (int) encounter.Type.Value));
            encounterNode.Add(new XElement("PatientID", encounter.PatientId));
            if (encounter.EligibilityIdPayer.Value != null)
            {
                encounterNode.Add(new XElement("EligibilityIDPayer", encounter.EligibilityIdPayer));
            }
            encounterNode.Add(new XElement("Start", encounter.Start.Value.ToFormattedString("dd/MM/yyyy HH:mm")));
            // End is optional and omitted when it has no value, while Start is always written.
            if (encounter.End.Value.HasValue)
            {
                encounterNode.Add(new XElement("End", encounter.End.Value.ToFormattedString("dd/MM/yyyy HH:mm")));
            }
            if (encounter.StartType != DohEncounterStartTypeEnum.Unknown)
            {
                encounterNode.Add(new XElement("StartType", (int) encounter.StartType.Value));
            }
            if (encounter.EndType != EncounterEndTypeEnum.Unknown)
            {
                encounterNode.Add(new XElement("EndType", (int) encounter.EndType.Value));
            }
            if (encounter.TransferSource.Value != null)
            {
                encounterNode.Add(new XElement("TransferSource", encounter.TransferSource));
            }
            if (encounter.TransferDestination.Value != null)
            {
                encounterNode.Add(new XElement("TransferDestination", encounter.TransferDestination));
            }

            return encounterNode;
        }
    }

}
