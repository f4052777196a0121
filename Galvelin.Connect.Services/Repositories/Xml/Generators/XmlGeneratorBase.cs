/*
 * Builds the XML for post-office transactions. CreateXmlDocument makes the declaration, a leading
 * comment and a root element named after the transaction type that holds only a Header, and
 * subclasses fill in the rest through GenerateXmlDocument. The Create…Node helpers each build one
 * child element and return null when there is nothing to write, so callers can pass the result
 * straight to Add. When an original transaction or activity is given, changed values get an
 * XComment placed just before them, prefixed with the caller product name held in
 * _callerProductName.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using log4net;

namespace Galvelin.Connect.Services.Repositories.Xml.Generators
{
  public abstract class XmlGeneratorBase
  {
    protected const string ERROR_UNABLE_TO_GENERATE_TRANSACTION = "Unable to generate {0} transaction from object of type {1}.";
    protected const string ERROR_XML_DOCUMENT_IS_NULL = "Xml document is null.";
    protected const string XML_CREATED_WITHOUT_ROOT = "Xml document is created without root.";
    protected const string XML_CREATED_WITHOUT_HEADER = "Xml document is created without Header.";
    protected const string TRANSACTION_HAS_NO_CLAIM = "Transaction has no claim.";
    protected const string TRANSACTION_HAS_NO_AUTHORIZATION = "Transaction has no authorization.";
    /// <summary>
    /// Used in the leading document comment and as the prefix of every "added"/"replaced" comment;
    /// may be empty or whitespace.
    /// </summary>
    private readonly string _callerProductName;

    protected XmlGeneratorBase(string callerProductName)
    {
      _callerProductName = callerProductName;
    }

    public abstract byte[] GenerateXml(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null);

    /// <summary>
    /// Only TransactionDate is compared against originalTransaction; the other header values are
    /// copied from transaction as they are.
    /// </summary>
    protected XDocument CreateXmlDocument(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null)
    {
      transaction.ThrowIfNull("transaction");

      var headerNode = new XElement("Header");
      headerNode.Add(new XElement("SenderID", transaction.SenderId));
      headerNode.Add(new XElement("ReceiverID", transaction.ReceiverId));
      XElement elementTransactionDate = new XElement("TransactionDate", transaction.TransactionDate.Value?.ToFormattedString("dd/MM/yyyy HH:mm"));
      headerNode.Add(elementTransactionDate);
      // When the dates differ under !=, the header gets the current UTC time converted to the
      // DateTimeZones.UAE_TIME_ZONE zone instead, and a comment before it records the original and
      // new values.
      if (originalTransaction != null && transaction.TransactionDate != originalTransaction.TransactionDate)
      {
        elementTransactionDate.Value = DateTime.UtcNow.FromUtcToLocalDateTime(DateTimeZones.UAE_TIME_ZONE).ToFormattedString("dd/MM/yyyy HH:mm");
        elementTransactionDate.AddBeforeSelf(new XComment(_callerProductName +
          " replaced Header.TransactionDate value '" +
          originalTransaction.TransactionDate.Value?.ToFormattedString("dd/MM/yyyy HH:mm") + "' by correct value '" +
          elementTransactionDate.Value + "'"));
      }
      // HeaderRecordCount wins when set; otherwise the transaction's RecordCount is written.
      headerNode.Add(new XElement("RecordCount", transaction.HeaderRecordCount.Value ?? transaction.RecordCount));
      headerNode.Add(new XElement("DispositionFlag", transaction.DispositionFlag.Value.ToDispositionFlagAsString()));

      var xmlTransaction = new XDocument();
      // The creation stamp uses the server's local DateTime.Now, unlike the zone-converted header
      // date above, and the " by …" part is omitted for a blank product name.
      xmlTransaction.Add(new XComment("Created on " + DateTime.Now.ToFormattedString("yyyy-MM-dd HH:mm:ss.fff") +
        (string.IsNullOrWhiteSpace(_callerProductName) ? string.Empty : $" by {_callerProductName}") +
        ". Powered by Galvelin Connect (http://www.product.example/connect)."));
      xmlTransaction.Add(new XElement(transaction.TransactionType.Value.ToTransactionTypeAsString(), headerNode));
      // The declaration says utf-8; GenerateXmlAsString saves through Utf8StringWriter so the
      // written declaration agrees.
      xmlTransaction.Declaration = new XDeclaration("1.0", "utf-8", null);

      return xmlTransaction;
    }

    public string GenerateXmlAsString(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null)
    {
      // GenerateXmlDocument is the subclass's full document; SaveOptions.None keeps indentation in
      // the returned string.
      var xmlTransaction = GenerateXmlDocument(transaction, originalTransaction);
      using (var sw = new Utf8StringWriter())
      {
        xmlTransaction.Save(sw, SaveOptions.None);
        return sw.ToString();
      }
    }

    protected abstract XDocument GenerateXmlDocument(PostOfficeTransaction transaction, PostOfficeTransaction originalTransaction = null);

    protected XElement CreateRaClaimNode(RootObject claim)
    {
      var claimNode = new XElement("Claim");
      // ID, IDPayer and PaymentReference are always emitted (ID and PaymentReference empty when
      // null); ProviderID, DenialCode and DateSettlement only when set.
      claimNode.Add(new XElement("ID", claim.Id.Value ?? string.Empty));
      claimNode.Add(new XElement("IDPayer", claim.IdPayer.Value));
      if (claim.ProviderId.Value != null)
      {
        claimNode.Add(new XElement("ProviderID", claim.ProviderId.Value));
      }
      if (claim.DenialCode.Value != null)
      {
        claimNode.Add(new XElement("DenialCode", claim.DenialCode.Value));
      }
      claimNode.Add(new XElement("PaymentReference", claim.PaymentReference.Value ?? string.Empty));
      if (claim.DateSettlement.Value.HasValue)
      {
        claimNode.Add(new XElement("DateSettlement", claim.DateSettlement.Value.Value.ToFormattedString("dd/MM/yyyy HH:mm")));
      }
      claimNode.AddOptionalElement("Comments", claim.Comments);

      return claimNode;
    }

    protected XElement CreateRaEncounterNode(Encounter encounter)
    {
      // Without a FacilityID no Encounter element is produced; XContainer.Add ignores the null, so
      // the caller can add the result unconditionally.
      if (encounter.FacilityId.Value == null)
      {
        return null;
      }

      XElement encounterNode = new XElement("Encounter");
      encounterNode.Add(new XElement("FacilityID", encounter.FacilityId.Value));
      return encounterNode;
    }

    /// <summary>
    /// Unlike CreateActivityNode, missing Start, Code and Quantity become empty elements instead of
    /// being required.
    /// </summary>
    protected XElement CreateRaActivityNode(Activity activity, bool isDohEnvironment)
    {
      var activityNode = new XElement("Activity");
      activityNode.Add(new XElement("ID", activity.Id));
      activityNode.Add(new XElement("Start", activity.Start.Value.HasValue ? activity.Start.Value.Value.ToFormattedString("dd/MM/yyyy HH:mm") : string.Empty));
      // ActivityTypeEnum.None gives an empty Type element; any other type is written as its
      // integer value.
      activityNode.Add((ActivityTypeEnum) activity.Type == ActivityTypeEnum.None ? new XElement("Type") : new XElement("Type", (int) activity.Type.Value));
      activityNode.Add(new XElement("Code", activity.Code.Value ?? string.Empty));
      activityNode.Add(new XElement("Quantity", !activity.Quantity.Value.HasValue ? string.Empty : activity.Quantity.Value.ToFormattedString(4)));
      activityNode.Add(new XElement("Net", activity.Net.Value.ToFormattedString(2)));
      if (activity.List.Value.HasValue)
      {
        activityNode.Add(new XElement("List", activity.List.Value.ToFormattedString(2)));
      }
      // In DOH mode OrderingClinician comes before Clinician and both are optional; otherwise
      // Clinician is always written first, then OrderingClinician if set.
      if (isDohEnvironment)
      {
        if (activity.OrderingClinician.Value != null)
        {
          activityNode.Add(new XElement("OrderingClinician", activity.OrderingClinician));
        }
        if (activity.Clinician.Value != null)
        {
          activityNode.Add(new XElement("Clinician", activity.Clinician));
        }
      }
      else
      {
        activityNode.Add(new XElement("Clinician", activity.Clinician));
        if (activity.OrderingClinician.Value != null)
        {
          activityNode.Add(new XElement("OrderingClinician", activity.OrderingClinician));
        }
      }
      if (activity.PriorAuthorizationId.Value != null)
      {
        activityNode.Add(new XElement("PriorAuthorizationID", activity.PriorAuthorizationId));
      }
      if (activity.Gross.Value.HasValue)
      {
        activityNode.Add(new XElement("Gross", activity.Gross.Value.ToFormattedString(2)));
      }
      if (activity.PatientShare.Value.HasValue)
      {
        activityNode.Add(new XElement("PatientShare", activity.PatientShare.Value.ToFormattedString(2)));
      }
      // PaymentAmount is always written; Gross, PatientShare and DenialCode only when they have a
      // value.
      activityNode.Add(new XElement("PaymentAmount", activity.PaymentAmount.Value.ToFormattedString(2)));
      if (activity.DenialCode.Value != null)
      {
        activityNode.Add(new XElement("DenialCode", activity.DenialCode));
      }

      return activityNode;
    }

    /// <summary>
    /// Expects Start and Quantity to hold values, since both are unwrapped directly; passing
    /// originalActivity turns on change comments for the VAT fields.
    /// </summary>
    protected XElement CreateActivityNode(Activity activity, bool isDohEnvironment, Activity originalActivity = null)
    {
      bool comparisonRequired = originalActivity != null;
      var activityNode = new XElement("Activity");
      activityNode.Add(new XElement("ID", activity.Id));
      activityNode.Add(new XElement("Start", activity.Start.Value.Value.ToFormattedString("dd/MM/yyyy HH:mm")));
      activityNode.Add((ActivityTypeEnum) activity.Type == ActivityTypeEnum.None ? new XElement("Type") : new XElement("Type", (int) activity.Type.Value));
      activityNode.Add(new XElement("Code", activity.Code));
      activityNode.Add(new XElement("Quantity", activity.Quantity.Value.ToFormattedString(4)));
      activityNode.Add(new XElement("Net", activity.Net.Value.ToFormattedString(2)));
      if (isDohEnvironment)
      {
        if (activity.OrderingClinician.Value != null)
        {
          activityNode.Add(new XElement("OrderingClinician", activity.OrderingClinician));
        }
        if (activity.Clinician.Value != null)
        {
          activityNode.Add(new XElement("Clinician", activity.Clinician));
        }
      }
      else
      {
        activityNode.Add(new XElement("Clinician", activity.Clinician));
        if (activity.OrderingClinician.Value != null)
        {
          activityNode.Add(new XElement("OrderingClinician", activity.OrderingClinician));
        }
      }
      if (activity.PriorAuthorizationId.Value != null)
      {
        activityNode.Add(new XElement("PriorAuthorizationID", activity.PriorAuthorizationId));
      }
      // VAT fields are written only in DOH mode and only when the activity is a DohActivity; a
      // plain Activity gets none.
      if (isDohEnvironment)
      {
        var dohActivity = activity as DohActivity;
        var originalDohActivity = originalActivity as DohActivity;

        if (dohActivity?.Vat.Value != null)
        {
          AddOrUpdateElementWithComment(activityNode, dohActivity.Vat.Value, originalDohActivity?.Vat.Value, "VAT", comparisonRequired);
        }
        if (dohActivity?.VatPercent.Value != null)
        {
          // The final true writes VATPercent with invariant "0.##", e.g. 5m as "5" and 12.5m as
          // "12.5".
          AddOrUpdateElementWithComment(activityNode, dohActivity.VatPercent.Value, originalDohActivity?.VatPercent.Value, "VATPercent", comparisonRequired, true);
        }
      }

      return activityNode;
    }

    protected XElement CreateDiagnosisNode(DohDiagnosis diagnosis)
    {
      var diagnosisNode = new XElement("Diagnosis");
      diagnosisNode.Add(new XElement("Type", diagnosis.Type.Value.ToDohDiagnosisTypeAsString()));
      diagnosisNode.Add(new XElement("Code", ((Diagnosis) diagnosis).Code));
      // A diagnosis without DxInfo indicators stops after Type and Code.
      if (!diagnosis.HasDxInfoIndicator())
      {
        return diagnosisNode;
      }
      foreach (DohDxInfo dxInfo in diagnosis.DxInfoIndicators)
      {
        diagnosisNode.Add(CreateDxInfoNode(dxInfo));
      }

      return diagnosisNode;
    }

    /// <summary>
    /// Builds a DxInfo child of a Diagnosis element, holding Type and Code.
    /// </summary>
    protected XElement CreateDxInfoNode(DohDxInfo dxInfo)
    {
      var diagnosisNode = new XElement("DxInfo");
      diagnosisNode.Add(new XElement("Type", dxInfo.Type.Value.ToDxInfoTypeAsString()));
      diagnosisNode.Add(new XElement("Code", dxInfo.Code));

      return diagnosisNode;
    }

    protected XElement CreateObservationNode(DohObservation observation)
    {
      // An uninitialized observation yields no element at all, which Add then skips.
      if (!observation.IsInitialized())
      {
        return null;
      }
      var observationNode = new XElement("Observation");
      observationNode.Add(new XElement("Type", observation.Type.Value.ToDohObservationTypeAsString()));
      observationNode.Add(new XElement("Code", ((Observation) observation).Code));
      // Value and ValueType are optional children, emitted only when non-null.
      if (((Observation) observation).Value.Value != null)
      {
        observationNode.Add(new XElement("Value", ((Observation) observation).Value));
      }
      if (((Observation) observation).ValueType.Value != null)
      {
        observationNode.Add(new XElement("ValueType", ((Observation) observation).ValueType));
      }

      return observationNode;
    }

    protected XElement CreateResubmissionNode(RootObject rootObject)
    {
      // Returns null when the object has no resubmission, so nothing is added.
      if (!rootObject.HasResubmission())
      {
        return null;
      }

      var resubmissionNode = new XElement("Resubmission");
      resubmissionNode.Add(new XElement("Type", rootObject.Resubmission.Type.Value.ToResubmissionTypeAsString()));
      resubmissionNode.Add(new XElement("Comment", rootObject.Resubmission.Comment));
      if (rootObject.Resubmission.Attachment.Value != null)
      {
        // The attachment is written as its base64 text content.
        resubmissionNode.Add(new XElement("Attachment", rootObject.Resubmission.Attachment.Value.Base64Content));
      }

      return resubmissionNode;
    }

    /// <summary>
    /// Wraps the claim's PackageName in a Contract element.
    /// </summary>
    protected XElement CreateContractNode(RootObject claim)
    {
      var contractNode = new XElement("Contract");
      contractNode.Add(new XElement("PackageName", claim.PackageName));

      return contractNode;
    }

    /// <summary>
    /// Appends nodeName to xmlClaim and, when isOriginalValuePresented, puts a comment before it
    /// describing the change. The comment names the target as parent and child, e.g.
    /// "Activity.VAT".
    /// </summary>
    protected void AddOrUpdateElementWithComment<T>(XElement xmlClaim, T value, T originalValue, string nodeName, bool isOriginalValuePresented, bool elementWithInvariantCulture = false)
    {
      string stringValue = null;
      string stringOriginalValue = null;
      XElement xElement = null;
      var targetNodeName = xmlClaim.Name?.LocalName + "." + nodeName;
      // Only string, int, DateTime and decimal values are converted; a null value or any other
      // type leaves stringValue null, giving an empty element.
      if (value is string || value is int?)
      {
        stringValue = value?.ToString();
        stringOriginalValue = originalValue?.ToString();
      }
      if (value is DateTime?)
      {
        stringValue = (value as DateTime?)?.ToFormattedString("dd/MM/yyyy");
        stringOriginalValue = (originalValue as DateTime?)?.ToFormattedString("dd/MM/yyyy");
      }
      if (value is decimal?)
      {
        stringValue = (value as decimal?)?.ToFormattedString(2);
        stringOriginalValue = (originalValue as decimal?)?.ToFormattedString(2);
        // With the invariant flag the element text uses "0.##" while the comment text still uses
        // ToFormattedString(2), so the two can differ in form.
        if (elementWithInvariantCulture)
        {
          xElement = new XElement((XName) nodeName, (value as decimal?)?.ToString("0.##", CultureInfo.InvariantCulture));
        }
      }

      if (xElement == null)
      {
        xElement = new XElement((XName) nodeName, stringValue);
      }
      xmlClaim.Add(xElement);
      if (isOriginalValuePresented)
      {
        // Original null and new value set gives an "added" comment; otherwise any inequality gives
        // "replaced"; equal values or both null add no comment.
        if (originalValue == null && value != null)
        {
          xElement.AddBeforeSelf(new XComment(_callerProductName + " added " + targetNodeName + " value '" + stringValue + "'"));
        }
        else if (!EqualityComparer<T>.Default.Equals(originalValue, value))
        {
          xElement.AddBeforeSelf(new XComment(_callerProductName + " replaced " + targetNodeName + " value '" + stringOriginalValue + "' by correct value '" + stringValue + "'"));
        }
      }
    }
  }
}
