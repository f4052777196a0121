/*
 * Supplies the shared parsing steps that concrete XML repositories use to turn a loaded XDocument
 * into a PostOfficeTransaction and its claim objects. Subclasses implement ParseXml and call these
 * helpers for the header and for each claim, activity, diagnosis, observation, resubmission and
 * contract element. Every scalar field is read the same way. The code takes the value of the first
 * child with the given name, or null when no such child exists, and passes it to a ToSourceable
 * extension for conversion. The collection helpers create one child object for each matching
 * element, attach it to its parent and then fill in its fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galvelin.Connect.Services.Extensions;
using System.Security.Cryptography;
using Galvelin.Connect.Transactions;
using Galvelin.Common.Primitives;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services.Repositories.Xml
{
    public abstract class XmlRepositoryBase : IXmlRepository
    {
        /// <summary>
        /// Used only for the header TransactionDate. Its hour token is H, which in .NET formats
        /// needs no leading zero. Activity Start times use their own HH pattern, so changing this
        /// constant leaves them untouched.
        /// </summary>
        public const string DATE_TIME_FORMAT_DD_MM_YYYY_H_MM = "dd/MM/yyyy H:mm";

        /// <summary>
        /// Implemented once for each transaction type. The factory calls it only after
        /// GetXmlDocument has confirmed that the document has a root.
        /// </summary>
        public abstract PostOfficeTransaction ParseXml(XDocument xmlDocument);

        protected void ParseHeader(XDocument xmlDocument, PostOfficeTransaction transaction)
        {
            // Root is assumed to be non-null. A missing Header element is fatal and stops parsing
            // with a plain Exception.
            var headerElement = xmlDocument.Root.Element("Header");
            if (headerElement == null)
                throw new Exception("Xml file does not contain Header object.");

            // The Id is a fresh GUID on every call and is not read from the file, so parsing the
            // same document twice yields two different ids.
            transaction.Id = Guid.NewGuid().ToString();
            transaction.SenderId = headerElement.Elements("SenderID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            transaction.ReceiverId = headerElement.Elements("ReceiverID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            transaction.TransactionDate = headerElement.Elements("TransactionDate").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime(DATE_TIME_FORMAT_DD_MM_YYYY_H_MM);
            // This is the count the header declares; nothing in this method compares it with the
            // number of records actually parsed.
            transaction.HeaderRecordCount = headerElement.Elements("RecordCount").Select(x => x.Value).FirstOrDefault().ToSourceableNullableInt();
            transaction.DispositionFlag = headerElement.Elements("DispositionFlag").Select(x => x.Value).FirstOrDefault().ToSourceableDispositionFlag();
        }

        protected void ParseClaim(XElement claimElement, RootObject rootObject)
        {
            // A null target makes the call a no-op. claimElement itself must be non-null because
            // Elements is called on it.
            if (rootObject == null)
                return;

            rootObject.Id = claimElement.Elements("ID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            rootObject.IdPayer = claimElement.Elements("IDPayer").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            rootObject.PayerId = claimElement.Elements("PayerID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            rootObject.ProviderId = claimElement.Elements("ProviderID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            // Gross, PatientShare and Net are each read on their own, and no check here ties Net
            // to Gross minus PatientShare.
            rootObject.Gross = claimElement.Elements("Gross").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
            rootObject.PatientShare = claimElement.Elements("PatientShare").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
            rootObject.Net = claimElement.Elements("Net").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
        }

        protected void ParseActivity(XElement activityElement, Activity activity)
        {
            // Same no-op guard as ParseClaim. activityElement must be non-null.
            if (activity == null)
                return;

            activity.Id = activityElement.Elements("ID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            // Start uses HH, the two-digit hour pattern, unlike the H pattern used for the header
            // date.
            activity.Start = activityElement.Elements("Start").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy HH:mm");
            activity.Type = activityElement.Elements("Type").Select(x => x.Value).FirstOrDefault().ToSourceableActivityType();
            activity.Code = activityElement.Elements("Code").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            activity.Quantity = activityElement.Elements("Quantity").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
            activity.Net = activityElement.Elements("Net").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
            activity.OrderingClinician = activityElement.Elements("OrderingClinician").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            activity.Clinician = activityElement.Elements("Clinician").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            // The element name ends in ID while the property ends in Id. The XML name has to match
            // exactly, including case.
            activity.PriorAuthorizationId = activityElement.Elements("PriorAuthorizationID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
        }

        protected void ParseDiagnoses(DohRootObject rootObject, IEnumerable<XElement> diagnosisElements)
        {
            // Elements() does not return null, so this guard only matters for callers that pass
            // null directly. Zero matching elements simply add no diagnoses.
            if (diagnosisElements == null)
                return;
            foreach (XElement diagnosisElement in diagnosisElements)
            {
                var diagnosis = new DohDiagnosis();
                rootObject.AddDiagnosis(diagnosis);
                // Type uses the Doh-specific conversion. The Code assignment that follows goes
                // through the Diagnosis type, so it targets the Code member declared there.
                diagnosis.Type = diagnosisElement.Elements("Type").Select(x => x.Value).FirstOrDefault().ToSourceableDohDiagnosisType();
                ((Diagnosis)diagnosis).Code = diagnosisElement.Elements("Code").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                // Only the DxInfo children of this diagnosis element are read. A diagnosis without
                // any DxInfo children just skips the loop.
                ParseDxInfo(diagnosis, diagnosisElement.Elements("DxInfo"));
            }
        }

        private void ParseDxInfo(DohDiagnosis diagnosis, IEnumerable<XElement> dxInfoElements)
        {
            if (dxInfoElements == null)
                return;
            foreach (XElement dxInfoElement in dxInfoElements)
            {
                var dxInfo = new DohDxInfo();
                // One DohDxInfo is created and attached for each DxInfo element, in document
                // order.
                diagnosis.AddDxInfoIndicator(dxInfo);
                dxInfo.Type = dxInfoElement.Elements("Type").Select(x => x.Value).FirstOrDefault().ToSourceableDohDxInfoType();
                dxInfo.Code = dxInfoElement.Elements("Code").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            }
        }

        protected void ParseObservations(DohActivity activity, IEnumerable<XElement> observationElements)
        {
            if (observationElements == null)
                return;
            foreach (XElement observationElement in observationElements)
            {
                var observation = new DohObservation();
                activity.AddObservation(observation);
                // Code, Value and ValueType are assigned through the Observation type, so the
                // members declared on Observation receive them. All three are kept as strings,
                // whatever ValueType says.
                observation.Type = observationElement.Elements("Type").Select(x => x.Value).FirstOrDefault().ToSourceableDohObservationType();
                ((Observation)observation).Code = observationElement.Elements("Code").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                ((Observation)observation).Value = observationElement.Elements("Value").Select(x => x.Value).FirstOrDefault().ToSourceableString();
                ((Observation)observation).ValueType = observationElement.Elements("ValueType").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            }
        }

        protected void ParseResubmission(RootObject claim, XElement resubmissionElement)
        {
            // A missing Resubmission element leaves the claim untouched. When the element is
            // present, claim.Resubmission must already exist, because its members are set
            // directly.
            if (resubmissionElement == null)
                return;
            claim.Resubmission.Type = resubmissionElement.Elements("Type").Select(x => x.Value).FirstOrDefault().ToSourceableResubmissionType();
            claim.Resubmission.Comment = resubmissionElement.Elements("Comment").Select(x => x.Value).FirstOrDefault().ToSourceableString();
            // Clear is applied to the raw attachment text before the blank check. A missing
            // Attachment element or a blank result leaves the existing Attachment value as it was.
            var fileName = resubmissionElement.Elements("Attachment").Select(x => x.Value).FirstOrDefault().Clear();
            if (!string.IsNullOrWhiteSpace(fileName))
                claim.Resubmission.Attachment = new Sourceable<string, Attachment>(fileName, new Attachment(fileName, FileExtensionType.PDF));
        }

        protected void ParseContract(RootObject claim, XElement contractElement)
        {
            if (contractElement == null)
                return;
            // Only PackageName is taken from the contract element.
            claim.PackageName = contractElement.Elements("PackageName").Select(x => x.Value).FirstOrDefault().ToSourceableString();
        }
    }
}
