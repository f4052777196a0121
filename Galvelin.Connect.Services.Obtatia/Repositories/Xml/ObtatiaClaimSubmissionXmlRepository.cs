/*
 * Turns a claim submission XML document into an ObtatiaClaimSubmissionTransaction that holds one
 * ObtatiaRootObject per Claim child of the root. ParseXml reads the header first. For each claim
 * it then runs ParseClaim, adds member and weight values, and walks the nested Encounter,
 * Diagnosis and Activity elements; diagnoses descend into DxInfo and activities into Observation.
 * Every leaf value is read the same way: the text of the first child with the given tag, or null
 * when there is none, passed to a ToSourceable conversion. Repeats of a leaf tag after the first
 * are ignored, while each repeated container tag becomes its own object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Entities;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Services.Obtatia.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml
{
    public class ObtatiaClaimSubmissionXmlRepository : XmlRepositoryBase
    {
		/// <summary>
		/// Throws at once on a null document, and otherwise expects a root element. Only the root's
		/// direct Claim children are read, so Claim elements nested deeper are skipped.
		/// </summary>
		public override PostOfficeTransaction ParseXml(XDocument xmlDocument)
		{
			xmlDocument.ThrowIfNull("xmlDocument");

			var result = new ObtatiaClaimSubmissionTransaction();

			// The header is parsed before any claim, so the transaction still carries its header
			// when the document has no Claim elements and no root objects are added.
			ParseHeader(xmlDocument, result);

			foreach (var claimElement in xmlDocument.Root.Elements("Claim"))
			{
				var claim = new ObtatiaRootObject();
				ParseClaim(claimElement, claim);

				// This runs after ParseClaim on the same element, so any value ParseClaim gives
				// Member.Id is replaced here. A missing MemberID tag passes FirstOrDefault's null
				// to the conversion.
				claim.Member.Id = claimElement.Elements("MemberID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				// The weight tag name comes from ObtatiaClaimXmlNodes so it stays in step with the
				// other OBTATIA node constants.
				claim.Weight = claimElement.Elements(ObtatiaClaimXmlNodes.NODE_WEIGHT).Select(x => x.Value).FirstOrDefault().ToSourceableNullableInt();
				claim.Member.EmiratesIdNumber = claimElement.Elements("EmiratesIDNumber").Select(x => x.Value).FirstOrDefault().ToSourceableString();

				// The claim joins the result before its encounters, diagnoses and activities are
				// parsed; those are then attached to this claim object.
				result.AddRootObject(claim);

				ParseEncounters(claim, claimElement.Elements("Encounter"));
				ParseDiagnoses(claim, claimElement.Elements("Diagnosis"));
				ParseActivities(claim, claimElement.Elements("Activity"));

				// Element, unlike Elements, returns only the first Resubmission or Contract child,
				// or null when there is none, so at most one of each is passed on per claim.
				ParseResubmission(claim, claimElement.Element("Resubmission"));
				ParseContract(claim, claimElement.Element("Contract"));
			}

			return result;
		}

		/// <summary>
		/// Parses an encounter
		/// </summary>
		private void ParseEncounters(ObtatiaRootObject claim, IEnumerable<XElement> encounterElements)
		{
			// LINQ to XML's Elements does not return null, so this check only matters for other
			// callers; an empty sequence adds no encounters.
			if (encounterElements == null)
			{
				return;
			}

			foreach (var encounterElement in encounterElements)
			{
				var encounter = new ObtatiaEncounter();

				encounter.FacilityId = encounterElement.Elements("FacilityID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				encounter.Type = encounterElement.Elements("Type").Select(x => x.Value).FirstOrDefault().ToSourceableEncounterType();
				encounter.PatientId = encounterElement.Elements("PatientID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				// The format puts the day before the month, then a four-digit year and a 24-hour
				// time whose H hour may have one digit, so both 9:30 and 14:05 fit the time part.
				encounter.Start = encounterElement.Elements("Start").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy H:mm");
				encounter.End = encounterElement.Elements("End").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy H:mm");
				encounter.StartType = encounterElement.Elements("StartType").Select(x => x.Value).FirstOrDefault().ToSourceableObtatiaEncounterStartType();
				encounter.EndType = encounterElement.Elements("EndType").Select(x => x.Value).FirstOrDefault().ToSourceableEncounterEndType();
				encounter.TransferSource = encounterElement.Elements("TransferSource").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				encounter.TransferDestination = encounterElement.Elements("TransferDestination").Select(x => x.Value).FirstOrDefault().ToSourceableString();

				claim.AddEncounter(encounter);
			}
		}

		private void ParseDiagnoses(ObtatiaRootObject rootObject, IEnumerable<XElement> diagnosisElements)
		{
			if (diagnosisElements == null)
			{
				return;
			}

			foreach (var diagnosisElement in diagnosisElements)
			{
				var diagnosis = new ObtatiaDiagnosis();
				rootObject.AddDiagnosis(diagnosis);

				diagnosis.Type = diagnosisElement.Elements("Type").Select(x => x.Value).FirstOrDefault().ToSourceableObtatiaDiagnosisType();
				diagnosis.Code = diagnosisElement.Elements("Code").Select(x => x.Value).FirstOrDefault().ToSourceableString();

				// DxInfo children are read per diagnosis, so each indicator attaches to the
				// diagnosis whose element contains it.
				ParseDxInfo(diagnosis, diagnosisElement.Elements("DxInfo"));
			}
		}

		private void ParseDxInfo(ObtatiaDiagnosis diagnosis, IEnumerable<XElement> dxInfoElements)
		{
			if (dxInfoElements == null)
			{
				return;
			}

			foreach (var dxInfoElement in dxInfoElements)
			{
				var dxInfo = new ObtatiaDxInfo();
				diagnosis.AddDxInfoIndicator(dxInfo);

				dxInfo.Type = dxInfoElement.Elements("Type").Select(x => x.Value).FirstOrDefault().ToSourceableObtatiaDxInfoType();
				dxInfo.Code = dxInfoElement.Elements("Code").Select(x => x.Value).FirstOrDefault().ToSourceableObtatiaDxInfoCode();
			}
		}

		/// <summary>
		/// Parses an activity
		/// </summary>
		private void ParseActivities(ObtatiaRootObject claim, IEnumerable<XElement> activityElements)
		{
			if (activityElements == null)
			{
				return;
			}

			foreach (var activityElement in activityElements)
			{
				var activity = new ObtatiaActivity();
				// ParseActivity receives the element first, before AddActivity and the observation
				// pass run for this activity.
				ParseActivity(activityElement, activity);

				claim.AddActivity(activity);

				ParseObservations(activity, activityElement.Elements("Observation"));
			}
		}

		/// <summary>
		/// Parses an observation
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

				// Only Type goes through a typed conversion; Code, Value and ValueType stay
				// strings, so numeric or date observation values are not parsed here.
				observation.Type = observationElement.Elements("Type").Select(x => x.Value).FirstOrDefault().ToSourceableObtatiaObservationType();
				observation.Code = observationElement.Elements("Code").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				observation.Value = observationElement.Elements("Value").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				observation.ValueType = observationElement.Elements("ValueType").Select(x => x.Value).FirstOrDefault().ToSourceableString();
			}
		}
	}
}
