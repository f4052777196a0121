/*
 * Turns an ObtatiaClaimSubmissionTransaction into claim-submission XML and returns it as UTF-8
 * bytes. GenerateXmlDocument checks the transaction and the document from CreateXmlDocument first.
 * It then appends one Claim element under the root for each root object, filling it with
 * encounter, diagnosis, activity (with observations), resubmission and contract children, in that
 * order. When an original transaction of the same type is passed, each claim and each activity is
 * paired by list position with its counterpart in the original, and those original values go to
 * the node builders. The private helpers each build one element and add optional children only
 * when their values are set.
 */
using System;
using System.Text;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Entities;
using Galvelin.Connect.Obtatia.Extensions;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Extensions;
using Galvelin.Connect.Services.Obtatia.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Repositories.Xml.Generators;
using Galvelin.Connect.Transactions;


namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml.Generators
{
    public class ObtatiaClaimSubmissionXmlGenerator : XmlGeneratorBase
    {
        public ObtatiaClaimSubmissionXmlGenerator(string callerProductName)
            : base(callerProductName)
        {
        }

        /// <summary>
        /// Encodes the string that GenerateXmlAsString produces for the same arguments as UTF-8, so
        /// callers get bytes rather than text.
        /// </summary>
        public override byte[] GenerateXml(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null)
        {
            string claimXml = GenerateXmlAsString(transaction, originalTransaction);
            byte[] claimXmlAsBytes = Encoding.UTF8.GetBytes(claimXml);
            return claimXmlAsBytes;
        }

        protected override XDocument GenerateXmlDocument(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null)
        {
            // A null transaction is rejected before the cast, because the error message below
            // reads transaction.TransactionType.
            transaction.ThrowIfNull("transaction");

            var obtatiaClaimSubmissionTransaction = transaction as ObtatiaClaimSubmissionTransaction;
            // A transaction of any other runtime type fails here, and the message names both its
            // transaction type and its actual .NET type.
            if (obtatiaClaimSubmissionTransaction == null)
            {
                throw new Exception(
                    string.Format(
                        "Unable to generate {0} transaction from object of type {1}.",
                        transaction.TransactionType.Value.ToTransactionTypeAsString(),
                        transaction.GetType()
                    )
                );
            }

            // A null original, or one of another type, leaves this null, so no claim below is
            // paired with an original and none is built as a correction.
            var obtatiaClaimSubmissionOriginalTransaction = originalTransaction as ObtatiaClaimSubmissionTransaction;
            XDocument obtatiaClaimXmlDocument = CreateXmlDocument(transaction, originalTransaction);
            
            if (obtatiaClaimXmlDocument == null)
            {
                throw new NullReferenceException("Xml document is null.");
            }
            
            if (obtatiaClaimXmlDocument.Root == null)
            {
                throw new NullReferenceException("Xml document is created without root.");
            }

            // An empty claim list is an error rather than an empty document, so every generated
            // document carries at least one Claim.
            if (obtatiaClaimSubmissionTransaction.RootObjects == null || obtatiaClaimSubmissionTransaction.RootObjects.Count <= 0)
            {
                throw new Exception("Transaction has no claim.");
            }

            foreach (var claim in obtatiaClaimSubmissionTransaction.RootObjects)
            {
                ObtatiaRootObject originalClaim = null;
                if (obtatiaClaimSubmissionOriginalTransaction != null)
                {
                    // Claims are paired by position: if the original has 2 claims and this
                    // transaction has 3, the claim at index 2 fails the check 2 - 1 >= 2 and gets
                    // a null original.
                    int claimIndex = obtatiaClaimSubmissionTransaction.RootObjects.IndexOf(claim);
                    originalClaim = obtatiaClaimSubmissionOriginalTransaction.RootObjects.Count - 1 >= claimIndex ? obtatiaClaimSubmissionOriginalTransaction.RootObjects[claimIndex] : null;
                }

                XElement claimNode = CreateClaimNode(claim, originalClaim);
                // The claim node is attached to the root before its children are filled in; the
                // children added below still appear because the same element object is modified.
                obtatiaClaimXmlDocument.Root.Add(claimNode);

                if (claim.HasEncounter())
                {
                    foreach (var encounter in claim.Encounters)
                    {
                        XElement encounterNode = CreateEncounterNode(encounter);

                        claimNode.Add(encounterNode);
                    }
                }                

                if (claim.HasDiagnosis())
                {
                    foreach (var diagnosis in claim.Diagnoses)
                    {
                        XElement diagnosisNode = CreateDiagnosisNode(diagnosis);

                        claimNode.Add(diagnosisNode);
                    }
                }

                if (claim.HasActivity())
                {
                    foreach (var activity in claim.Activities)
                    {
                        ObtatiaActivity originalActivity = null;
                        if (originalClaim != null)
                        {
                            // Activities use the same positional pairing inside the paired claim,
                            // so an activity past the end of the original claim's list is built
                            // without an original.
                            int activityIndex = claim.Activities.IndexOf(activity);
                            originalActivity = originalClaim.Activities.Count - 1 >= activityIndex ? originalClaim.Activities[activityIndex] : null;
                        }

                        // The paired original activity, or null, is passed on to the activity
                        // builder along with the activity itself.
                        XElement activityNode = CreateActivityNode(activity, false, originalActivity);

                        if (activity.HasObservation())
                        {
                            foreach (var observation in activity.Observations)
                            {
                                XElement observationNode = CreateObservationNode(observation);

                                // CreateObservationNode returns null for an observation that is
                                // not initialized, and those are skipped instead of adding an
                                // empty element.
                                if (observationNode != null)
                                {
                                    activityNode.Add(observationNode);
                                }
                            }
                        }

                        // The activity is attached to the claim only after all of its
                        // observations, so each Activity element holds its Observation children.
                        claimNode.Add(activityNode);
                    }
                }

                if (claim.HasResubmission())
                {
                    XElement resubmissionNode = CreateResubmissionNode(claim);
                    if (resubmissionNode != null)
                    {
                        claimNode.Add(resubmissionNode);
                    }
                }

                // A Contract element is considered only when the claim has a package name;
                // CreateContractNode may still return null, in which case nothing is added.
                if (claim.PackageName.Value != null)
                {
                    XElement contractNode = CreateContractNode(claim);
                    if (contractNode != null)
                    {
                        claimNode.Add(contractNode);
                    }
                }
            }

            return obtatiaClaimXmlDocument;
        }

        private XElement CreateClaimNode(ObtatiaRootObject claim, ObtatiaRootObject originalClaim = null)
        {
            // The claim counts as a correction exactly when an original claim was paired with it,
            // and this flag goes to the Gross and Net handling below.
            bool isCorrection = originalClaim != null;
            
            var claimNode = new XElement("Claim");

            claimNode.Add(new XElement("ID", claim.Id));

            // IDPayer and MemberID are written only when their values are non-null, while ID,
            // PayerID and ProviderID are always written.
            if (claim.IdPayer.Value != null)
            {
                claimNode.Add(new XElement("IDPayer", claim.IdPayer));
            }

            if (claim.Member.Id.Value != null)
            {
                claimNode.Add(new XElement("MemberID", claim.Member.Id));
            }

            claimNode.Add(new XElement("PayerID", claim.PayerId));
            claimNode.Add(new XElement("ProviderID", claim.ProviderId));

            // Weight is optional and is written in its default string form only when it has a
            // value.
            if (claim.Weight.Value.HasValue)
            {
                claimNode.Add(new XElement("Weight", claim.Weight.Value.ToString()));
            }

            claimNode.Add(new XElement("EmiratesIDNumber", claim.Member.EmiratesIdNumber));
            // Gross and Net go through AddOrUpdateElementWithComment with the original claim's
            // value, or null when there is no original, whereas PatientShare is always written
            // directly with two decimal places.
            AddOrUpdateElementWithComment(claimNode, claim.Gross.Value, originalClaim == null ? (decimal?)null : originalClaim.Gross.Value, "Gross", isCorrection, false);
            claimNode.Add(new XElement("PatientShare", claim.PatientShare.Value.ToFormattedString(2, false)));
            AddOrUpdateElementWithComment(claimNode, claim.Net.Value, originalClaim == null ? (decimal?)null : originalClaim.Net.Value, "Net", isCorrection, false);
           
            return claimNode;
        }

        protected XElement CreateEncounterNode(ObtatiaEncounter encounter)
        {
            var encounterNode = new XElement("Encounter");

            encounterNode.Add(new XElement("FacilityID", encounter.FacilityId));
            // Type is always present: an unknown encounter type gives an empty Type element, and
            // any other type gives its integer enum value.
            encounterNode.Add(encounter.Type == EncounterTypeEnum.Unknown ? new XElement("Type") : new XElement("Type", (int)encounter.Type.Value));
            encounterNode.Add(new XElement("PatientID", encounter.PatientId));
            // Start and End use a day-first, 24-hour format to the minute with no seconds; End is
            // written only when it has a value.
            encounterNode.Add(new XElement("Start", encounter.Start.Value.ToFormattedString("dd/MM/yyyy HH:mm")));

            if (encounter.End.Value.HasValue)
            {
                encounterNode.Add(new XElement("End", encounter.End.Value.ToFormattedString("dd/MM/yyyy HH:mm")));
            }

            // StartType and EndType are left out entirely when unknown, unlike Type, which stays
            // as an empty element.
            if (encounter.StartType != ObtatiaEncounterStartTypeEnum.Unknown)
            {
                encounterNode.Add(new XElement("StartType", (int)encounter.StartType.Value));
            }

            if (encounter.EndType != EncounterEndTypeEnum.Unknown)
            {
                encounterNode.Add(new XElement("EndType", (int)encounter.EndType.Value));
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

        private XElement CreateDiagnosisNode(ObtatiaDiagnosis diagnosis)
        {
            var diagnosisNode = new XElement("Diagnosis");

            diagnosisNode.Add(new XElement("Type", diagnosis.Type.Value.ToObtatiaDiagnosisTypeAsString()));
            diagnosisNode.Add(new XElement("Code", diagnosis.Code));

            // A diagnosis without DxInfo indicators returns with only Type and Code.
            if (!diagnosis.HasDxInfoIndicator())
            {
                return diagnosisNode;
            }

            foreach (var dxInfoNode in diagnosis.DxInfoIndicators)
            {                
                diagnosisNode.Add(CreateDxInfoNode(dxInfoNode));
            }
            return diagnosisNode;
        }

        /// <summary>
        /// Builds one DxInfo element whose Type and Code children are each optional; when both are
        /// unset, the result is an empty DxInfo element that is still added to the diagnosis.
        /// </summary>
        private XElement CreateDxInfoNode(ObtatiaDxInfo dxInfo)
        {
            var dxInfoNode = new XElement("DxInfo");
            if (dxInfo.Type.Value != ObtatiaDxInfoTypeEnum.Unknown)
            {
                dxInfoNode.Add(new XElement("Type", dxInfo.Type.Value.ToObtatiaDxInfoTypeAsString()));
            }

            if (dxInfo.Code.Value != ObtatiaDxInfoCodeEnum.Empty)
            {
                dxInfoNode.Add(new XElement("Code", dxInfo.Code.Value.ToObtatiaDxInfoCodeAsString()));
            }

            return dxInfoNode;
        }

        private XElement CreateObservationNode(ObtatiaObservation observation)
        {
            // Returns null for an uninitialized observation, so the caller can skip it.
            if (!observation.IsInitialized())
            {
                return null;
            }

            var observationNode = new XElement("Observation");

            observationNode.Add(new XElement("Type", observation.Type.Value.ToObtatiaObservationTypeAsString()));
            observationNode.Add(new XElement("Code", observation.Code));

            // Value and ValueType are optional and are written only when non-null, while Type and
            // Code are always present.
            if (observation.Value.Value != null)
            {
                observationNode.Add(new XElement("Value", observation.Value));
            }

            if (observation.ValueType.Value != null)
            {
                observationNode.Add(new XElement("ValueType", observation.ValueType));
            }

            return observationNode;
        }
    }
}
