/*
 * Rebuilds prior request authorizations from flat database rows. Each row carries one combination
 * of authorization, encounter, diagnosis, indicator, activity, observation and resubmission
 * columns. The private ParseAuthorization finds or creates the authorization for each row and
 * passes the same row to the child parsers. A child parser skips a row whose unique id column is
 * blank, and it creates a child only the first time that unique id appears, so values repeated
 * across joined rows collapse into one object. Saving is not implemented.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galvelin.Common.Entities;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;

namespace Galvelin.Connect.Services.Repositories.Database
{
    [Obsolete("PriorRequestDatabaseRepository is obsolete and not used anymore.")]
    public class PriorRequestDatabaseRepository : DatabaseRepositoryBase
    {
        /// <summary>
        /// Reads every row. CreateTransaction, from the base class, supplies the transaction for
        /// the row, and the row's authorization data is merged into it. The method returns the base
        /// class's Transactions list, not a list built here.
        /// </summary>
        public override IList<PostOfficeTransaction> ParseDataReader(IDataReader dataReader)
        {
            if (dataReader == null) throw new ArgumentNullException("dataReader");

            while (dataReader.Read())
            {
                var priorRequestTransaction = CreateTransaction<PriorRequestTransaction>(dataReader);
                ParseAuthorization(priorRequestTransaction, dataReader);
            }

            return Transactions;
        }

        /// <summary>
        /// Puts all rows into one new transaction and returns its first authorization. It returns
        /// null when no row has an authorization id.
        /// </summary>
        public DohRootObject ParseAuthorization(IDataReader dataReader)
        {
            if (dataReader == null) throw new ArgumentNullException("dataReader");
            var priorRequestTransaction = new PriorRequestTransaction();
            while (dataReader.Read())
            {
                var transactionUniqueId = dataReader["authorizationheaderuniqueid"].ToString();
                // The transaction's unique id is taken from the first row only. Later rows do not
                // overwrite it.
                if (priorRequestTransaction.UniqueId == null) priorRequestTransaction.UniqueId = transactionUniqueId;

                ParseAuthorization(priorRequestTransaction, dataReader);
            }

            return priorRequestTransaction.RootObjects.FirstOrDefault();
        }

        /// <summary>
        /// Returns the authorization filled from this row. It returns null when the row has no
        /// authorization id, or when the transaction already holds a different authorization.
        /// </summary>
        private DohRootObject ParseAuthorization(PostOfficeTransaction priorRequestTransaction, IDataReader dataReader)
        {
            var authorizationId = dataReader["authorizationid"].ToString().Clear();
            if (authorizationId.IsNullOrWhiteSpace()) return null;

            var dohPriorRequestTransaction = priorRequestTransaction as PriorRequestTransaction;
            // If the transaction is not a PriorRequestTransaction, the row fills a new
            // authorization that is not attached to any transaction.
            DohRootObject authorization = dohPriorRequestTransaction == null
                                              ? new DohRootObject()
                                              : dohPriorRequestTransaction.RootObjects.SingleOrDefault(
                                                  x => x.Id == authorizationId);

            if (authorization == null)
            {
                // A transaction keeps only one authorization. A row whose id does not match the
                // one already stored is dropped with all its child data.
                if (dohPriorRequestTransaction.HasRootObjects()) return null;

                authorization = new DohRootObject();
                dohPriorRequestTransaction.AddRootObject(authorization);
            }

            // The authorization fields are re-read from every row that matches it. Identical
            // joined rows leave the values unchanged.
            authorization.Type = dataReader["authorizationtype"].ToString().ToSourceableAuthorizationType();
            authorization.Id = dataReader["authorizationid"].ToString().ToSourceableString();
            authorization.UniqueId = dataReader["authorizationuniqueid"].ToString().ToSourceableString();
            authorization.IdPayer = dataReader["authorizationidpayer"].ToString().ToSourceableString();
            authorization.Member.Id = dataReader["authorizationmemberid"].ToString().ToSourceableString();
            authorization.PayerId = dataReader["authorizationpayerid"].ToString().ToSourceableString();
            authorization.Member.EmiratesIdNumber = dataReader["authorizationemiratesidnumber"].ToString().ToSourceableString();
            authorization.DateOrdered = dataReader["authorizationdateordered"].ToNullableDateTime().ToSourceableNullableDateTime();

            ParseEncounter(authorization, dataReader);
            ParseDiagnosis(authorization, dataReader);
            // Observations belong to activities, so they are parsed only when this row yields an
            // activity.
            var activity = ParseActivity(authorization, dataReader);
            if (activity != null) ParseObservation(activity, dataReader);
            ParseResubmission(authorization, dataReader);

            return authorization;
        }

        private void ParseEncounter(DohRootObject authorization, IDataReader dataReader)
        {
            var encounterUniqueId = dataReader["encounteruniqueid"].ToString().Clear();
            if (encounterUniqueId.IsNullOrWhiteSpace()) return;

            // A repeated encounter id returns at once, so the encounter's fields come from the
            // first row that contains it.
            var encounter = (DohEncounter)authorization.Encounters.SingleOrDefault(x => x.UniqueId == encounterUniqueId);
            if (encounter != null) return;

            encounter = new DohEncounter();
            authorization.AddEncounter(encounter);

            encounter.UniqueId = encounterUniqueId;
            encounter.FacilityId = dataReader["encounterfacilityid"].ToString().ToSourceableString();
            encounter.Type = dataReader["encountertype"].ToString().ToSourceableEncounterType();
            encounter.Start = dataReader["encounterstart"].ToNullableDateTime().ToSourceableNullableDateTime();
            encounter.End = dataReader["encounterend"].ToNullableDateTime().ToSourceableNullableDateTime();
        }

        private void ParseDiagnosis(DohRootObject authorization, IDataReader dataReader)
        {
            var diagnosisUniqueId = dataReader["diagnosisuniqueid"].ToString().Clear();
            if (diagnosisUniqueId.IsNullOrWhiteSpace()) return;

            // An existing diagnosis still goes through ParseDxInfo, because each joined row can
            // add a new indicator to it.
            var diagnosis = (DohDiagnosis)authorization.Diagnoses.SingleOrDefault(x => x.UniqueId == diagnosisUniqueId);
            if (diagnosis != null)
            {
                ParseDxInfo(diagnosis, dataReader);
                return;
            }

            diagnosis = new DohDiagnosis();
            authorization.AddDiagnosis(diagnosis);

            diagnosis.UniqueId = diagnosisUniqueId;
            diagnosis.Type = dataReader["diagnosistype"].ToString().ToSourceableDohDiagnosisType();
            diagnosis.Code = dataReader["diagnosiscode"].ToString().ToSourceableString();

            // Indicators on later rows of an already seen diagnosis are added above.
            ParseDxInfo(diagnosis, dataReader);
        }

        private void ParseDxInfo(DohDiagnosis diagnosis, IDataReader dataReader)
        {
            var dxInfoUniqueId = dataReader["dxinfouniqueid"].ToString().Clear();
            if (dxInfoUniqueId.IsNullOrWhiteSpace()) return;

            // Indicators are looked up within their own diagnosis only, so the same indicator id
            // under two diagnoses gives two objects.
            var dxInfoIndicator = (DohDxInfo)diagnosis.DxInfoIndicators.SingleOrDefault(x => x.UniqueId == dxInfoUniqueId);
            if (dxInfoIndicator != null) return;

            dxInfoIndicator = new DohDxInfo();
            diagnosis.AddDxInfoIndicator(dxInfoIndicator);

            dxInfoIndicator.UniqueId = dxInfoUniqueId;
            dxInfoIndicator.Type = dataReader["dxinfotype"].ToString().ToSourceableDohDxInfoType();
            dxInfoIndicator.Code = dataReader["dxinfocode"].ToString().ToSourceableString();
        }

        private DohActivity ParseActivity(DohRootObject authorization, IDataReader dataReader)
        {
            var activityUniqueId = dataReader["activityuniqueid"].ToString().Clear();
            if (activityUniqueId.IsNullOrWhiteSpace()) return null;

            var activity = (DohActivity)authorization.Activities.SingleOrDefault(x => x.UniqueId == activityUniqueId);
            // An existing activity is returned so its observations from this row can still be
            // added.
            if (activity != null) return activity;

            activity = new DohActivity();
            authorization.AddActivity(activity);

            activity.UniqueId = activityUniqueId;
            activity.Id = dataReader["activityid"].ToString().ToSourceableString();
            // The start value is parsed with the day-first pattern dd/MM/yyyy HH:mm, so a text
            // such as 01/02/2020 10:15 means 1 February, not 2 January.
            activity.Start = dataReader["activitystart"] == null ? new Sourceable<string, DateTime?>(null, (DateTime?)null) : dataReader["activitystart"].ToString().ToSourceableNullableDateTime("dd/MM/yyyy HH:mm");
            activity.Type = dataReader["activitytype"].ToString().ToSourceableActivityType();
            activity.Code = dataReader["activitycode"].ToString().ToSourceableString();
            activity.Quantity = dataReader["activityquantity"] == null ? new Sourceable<string, decimal?>(null, (decimal?)null) : dataReader["activityquantity"].ToString().ToSourceableNullableDecimal();
            activity.Net = dataReader["activitynet"] == null ? new Sourceable<string, decimal?>(null, (decimal?)null) : dataReader["activitynet"].ToString().ToSourceableNullableDecimal();
            activity.OrderingClinician = dataReader["activityorderingclinician"].ToString().ToSourceableString();
            activity.Clinician = dataReader["activityclinician"].ToString().ToSourceableString();

            return activity;
        }

        private void ParseObservation(DohActivity activity, IDataReader dataReader)
        {
            var observationUniqueId = dataReader["observationuniqueid"].ToString().Clear();
            if (observationUniqueId.IsNullOrWhiteSpace()) return;

            // As with the other children, only the first row for an observation id sets its
            // fields.
            var observation = (DohObservation)activity.Observations.SingleOrDefault(x => x.UniqueId == observationUniqueId);
            if (observation != null) return;

            observation = new DohObservation();
            activity.AddObservation(observation);

            observation.UniqueId = observationUniqueId;
            observation.Type = dataReader["observationtype"].ToString().ToSourceableDohObservationType();
            observation.Code = dataReader["observationcode"].ToString().ToSourceableString();
            observation.Value = dataReader["observationvalue"].ToString().ToSourceableString();
            observation.ValueType = dataReader["observationvaluetype"].ToString().ToSourceableString();
        }

        private void ParseResubmission(DohRootObject authorization, IDataReader dataReader)
        {
            // Column presence is checked first, so readers whose queries have no resubmission
            // columns never index those names.
            if (HasResubmission(dataReader) == false) return;
            // The first row that sets a resubmission wins. Later rows cannot overwrite it.
            if (authorization.HasResubmission()) return;

            authorization.Resubmission.Type = dataReader["resubmissiontype"].ToString().ToSourceableResubmissionType();
            authorization.Resubmission.Comment = dataReader["resubmissioncomment"].ToString().ToSourceableString();
            var attachmentContent = dataReader["resubmissionattachment"].ToString();
            // A blank attachment column leaves Attachment unset. Otherwise the raw text is kept as
            // the source value and also wrapped as a GZip attachment.
            if (!attachmentContent.IsNullOrWhiteSpace())
            {
                authorization.Resubmission.Attachment = new Sourceable<string, Attachment>(attachmentContent, new Attachment(attachmentContent, FileExtensionType.GZip));
            }
        }

        /// <summary>
        /// Scans the column names without regard to case. It returns true as soon as three matches
        /// are counted, for example when resubmissiontype, resubmissioncomment and
        /// resubmissionattachment all exist. If the reader has only two of them, the count stays at
        /// 2 and the method returns false.
        /// </summary>
        private bool HasResubmission(IDataReader dataReader)
        {
            var count = 0;
            for (var i = 0; i < dataReader.FieldCount; i++)
            {
                if (dataReader.GetName(i).Equals("resubmissiontype", StringComparison.InvariantCultureIgnoreCase)) count++;
                if (dataReader.GetName(i).Equals("resubmissioncomment", StringComparison.InvariantCultureIgnoreCase)) count++;
                if (dataReader.GetName(i).Equals("resubmissionattachment", StringComparison.InvariantCultureIgnoreCase)) count++;

                if (count == 3) return true;
            }

            return false;
        }

        public override void SaveTransaction(PostOfficeTransaction transaction, DbConnectionDetails dbConnectionDetails)
        {
            throw new NotImplementedException();
        }
    }
}
