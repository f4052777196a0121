/*
 * Turns a remittance advice XML document into an ObtatiaRemittanceAdviceTransaction with one
 * ObtatiaRootObject per Claim child of the root. After the header, each claim gets its
 * identifiers, denial code, payment reference, settlement date and comments, followed by its
 * encounters and activities. Each value is read as the first matching child's text, or null, and
 * converted by a ToSourceable method. No shared claim or activity parser is called, so every field
 * kept is read here. Diagnoses, observations, member data and contracts are not read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Services.Obtatia.Extensions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Repositories.Xml;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml
{
    public class ObtatiaRemittanceAdviceXmlRepository : XmlRepositoryBase
    {
		public override PostOfficeTransaction ParseXml(XDocument xmlDocument)
		{
			xmlDocument.ThrowIfNull("xmlDocument");

			var result = new ObtatiaRemittanceAdviceTransaction();

			ParseHeader(xmlDocument, result);

			// Only direct Claim children of the root are visited; when there are none, the
			// transaction holds just its header.
			foreach (var claimElement in xmlDocument.Root.Elements("Claim"))
			{
				var claim = new ObtatiaRootObject();

				// The claim is attached before its fields are assigned, and every later value is
				// set on this same claim variable.
				result.AddRootObject(claim);

				claim.Id = claimElement.Elements("ID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				claim.IdPayer = claimElement.Elements("IDPayer").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				claim.ProviderId = claimElement.Elements("ProviderID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				claim.DenialCode = claimElement.Elements("DenialCode").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				claim.PaymentReference = claimElement.Elements("PaymentReference").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				// This uses the same day-first format as claim submission encounter dates, so the
				// hour may have one digit.
				claim.DateSettlement = claimElement.Elements("DateSettlement").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy H:mm");
				claim.Comments = claimElement.Elements("Comments").Select(x => x.Value).FirstOrDefault().ToSourceableString();

				ParseEncounters(claim, claimElement.Elements("Encounter"));
				ParseActivities(claim, claimElement.Elements("Activity"));
			}

			return result;
		}

		/// <summary>
		/// Parses an encounter
		/// </summary>
		private void ParseEncounters(ObtatiaRootObject claim, IEnumerable<XElement> encounterElements)
		{
			// An empty sequence adds no encounters. Elements from LINQ to XML does not return
			// null, so this check only matters for other callers.
			if (encounterElements == null)
			{
				return;
			}

			foreach (var encounterElement in encounterElements)
			{
				var encounter = new ObtatiaEncounter();

				claim.AddEncounter(encounter);

				// Only FacilityID is read for each encounter in a remittance; the other encounter
				// tags are not read here.
				encounter.FacilityId = encounterElement.Elements("FacilityID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
			}
		}

		private void ParseActivities(ObtatiaRootObject claim, IEnumerable<XElement> activityElements)
		{
			if (activityElements == null)
			{
				return;
			}

			foreach (var activityElement in activityElements)
			{
				var activity = new ObtatiaActivity();

				claim.AddActivity(activity);

				activity.Id = activityElement.Elements("ID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				// Under .NET custom format rules, HH requires a two-digit hour, unlike the H used
				// for claim and settlement dates, so 09:30 fits where 9:30 would not.
				activity.Start = activityElement.Elements("Start").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDateTime("dd/MM/yyyy HH:mm");
				activity.Type = activityElement.Elements("Type").Select(x => x.Value).FirstOrDefault().ToSourceableActivityType();
				activity.Code = activityElement.Elements("Code").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				// Quantity and the money fields use the nullable decimal conversion, so a missing
				// tag passes null, not zero, to it.
				activity.Quantity = activityElement.Elements("Quantity").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
				activity.Net = activityElement.Elements("Net").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
				activity.List = activityElement.Elements("List").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
				activity.Clinician = activityElement.Elements("Clinician").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				activity.OrderingClinician = activityElement.Elements("OrderingClinician").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				activity.PriorAuthorizationId = activityElement.Elements("PriorAuthorizationID").Select(x => x.Value).FirstOrDefault().ToSourceableString();
				// Gross, PatientShare and PaymentAmount are each read on their own, and nothing
				// here checks how they relate to each other or to Net or List.
				activity.Gross = activityElement.Elements("Gross").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
				activity.PatientShare = activityElement.Elements("PatientShare").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
				activity.PaymentAmount = activityElement.Elements("PaymentAmount").Select(x => x.Value).FirstOrDefault().ToSourceableNullableDecimal();
				activity.DenialCode = activityElement.Elements("DenialCode").Select(x => x.Value).FirstOrDefault().ToSourceableString();
			}
		}
	}
}
