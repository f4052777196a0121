/*
 * Rebuilds remittance advice transactions from flat database rows, where one row carries a claim
 * plus at most one encounter and one activity for it. ParseDataReader reads the rows in order,
 * takes the transaction from CreateTransaction, then finds or creates the claim and attaches the
 * encounter and activity, skipping any whose unique id was already seen. Claims and their children
 * therefore accumulate across rows, so repeated rows for one claim id merge into one claim.
 * SaveTransaction only checks its arguments and then throws NotSupportedException.
 */
namespace Galvelin.Connect.Services.Repositories.Database
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Extensions;
    using Transactions;
    using Transactions.Haad;
    using Galvelin.Common.Entities;

    /// <summary>
    /// Describes a set of method helpers for saving and parsing <see cref="RemittanceAdviceTransaction"/> files.
    /// </summary>
    /// <seealso cref="DatabaseRepositoryBase" />
    [Obsolete("RemittanceAdviceDatabaseRepository is obsolete and not used anymore.")]
    public class RemittanceAdviceDatabaseRepository : DatabaseRepositoryBase
    {
        /// <summary>
        /// Parses the given data reader.
        /// </summary>
        /// <param name="dataReader">The data reader.</param>
        /// <returns>
        /// A list of loaded transactions; otherwise an empty list.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="dataReader" /> is NULL (Nothing in Visual Basic).
        /// </exception>
        public override IList<PostOfficeTransaction> ParseDataReader(IDataReader dataReader)
        {
            // A null reader throws before any row is read.
            if (dataReader == null)
            {
                throw new ArgumentNullException("dataReader");
            }

            while (dataReader.Read())
            {
                // Each row is handled alone; if its claim id is blank, ParseClaim returns null and
                // the row's encounter and activity columns are ignored.
                var transaction = CreateTransaction<RemittanceAdviceTransaction>(dataReader);
                var claim = ParseClaim(transaction, dataReader);
                if (claim != null)
                {
                    ParseEncounter(claim, dataReader);
                    ParseActivity(claim, dataReader);
                }
            }

            // Returns the base class's Transactions collection rather than a list built here; this
            // method only adds claims, encounters and activities under the transactions that
            // CreateTransaction hands back.
            return Transactions;
        }

        /// <summary>
        /// Saves the given transaction.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <param name="dbConnectionDetails">The database connection.</param>
        /// <exception cref="System.ArgumentNullException">
        /// </exception>
        /// <exception cref="System.NotSupportedException"></exception>
        public override void SaveTransaction(PostOfficeTransaction transaction, DbConnectionDetails dbConnectionDetails)
        {
            if (transaction == null)
            {
                throw new ArgumentNullException("transaction");
            }

            // The checks run in order: transaction, then connection details, then connection
            // string.
            if (dbConnectionDetails == null)
            {
                throw new ArgumentNullException("dbConnectionDetails");
            }

            // Check string datas
            if (dbConnectionDetails.ConnectionString == null)
            {
                // Only a null connection string is rejected; an empty or whitespace string passes
                // on to the NotSupportedException below.
                throw new ArgumentNullException("dbConnectionDetails", ERROR_CONNECTION_STRING_NOT_SPECIFIED);
            }

            // Reached whenever every check passes, so no call to this method writes anything.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Parses the claim.
        /// </summary>
        /// <param name="remittanceAdviceTransaction">The remittance advice transaction.</param>
        /// <param name="dataReader">The data reader.</param>
        /// <returns>A claim object; otherwise <c>null</c>.</returns>
        private DohRootObject ParseClaim(PostOfficeTransaction remittanceAdviceTransaction, IDataReader dataReader)
        {
            // The id is cleaned with Clear before the blank test, so a whitespace-only claimid
            // counts as no claim.
            var claimId = dataReader["claimid"].ToString().Clear();
            if (string.IsNullOrWhiteSpace(claimId))
            {
                return null;
            }

            var transaction = remittanceAdviceTransaction as RemittanceAdviceTransaction;

            // A claim added by an earlier row with the same id is reused. If the cast fails,
            // transaction is null, the lookup yields null and a new claim is built below but
            // attached to nothing.
            var claim = transaction?.RootObjects.SingleOrDefault(x => x.Id == claimId);
            if (claim != null)
            {
                return claim;
            }

            claim = new DohRootObject();
            // The claim is attached before its fields are filled, so the next row with the same id
            // finds it.
            transaction?.AddRootObject(claim);
            claim.UniqueId = dataReader["claimuniqueid"].ToString().Clear();
            claim.Id = dataReader["claimid"].ToString().ToSourceableString();
            claim.IdPayer = dataReader["claimidpayer"].ToString().ToSourceableString();
            claim.ProviderId = dataReader["claimproviderid"].ToString().ToSourceableString();
            claim.PaymentReference = dataReader["claimpaymentreference"].ToString().ToSourceableString();
            // The settlement date must match the pattern with milliseconds, for example
            // "yyyy-MM-dd HH:mm:ss.fff" gives seconds then three fraction digits.
            claim.DateSettlement = dataReader["claimdatesettlement"].ToString().ToSourceableNullableDateTime("yyyy-MM-dd HH:mm:ss.fff");

            return claim;
        }

        /// <summary>
        /// Parses the encounter.
        /// </summary>
        /// <param name="claim">The claim.</param>
        /// <param name="dataReader">The data reader.</param>
        private void ParseEncounter(DohRootObject claim, IDataReader dataReader)
        {
            // When claim.HasEncounter() is true, the row's encounter columns are skipped entirely,
            // before even the unique id is read.
            if (claim.HasEncounter())
            {
                return;
            }
            var encounterUniqueId = dataReader["encounteruniqueid"].ToString().Clear();
            if (string.IsNullOrWhiteSpace(encounterUniqueId))
            {
                return;
            }

            // An encounter with the same unique id already on the claim is left as it is.
            var encounter = claim.Encounters.SingleOrDefault(x => x.UniqueId == encounterUniqueId);
            if (encounter != null)
            {
                return;
            }
            var encounterFacilityId = dataReader["encounterfacilityid"].ToString().Clear();

            // An encounter needs both a unique id and a facility id; a blank facility id drops it
            // for this row.
            if (string.IsNullOrWhiteSpace(encounterFacilityId))
            {
                return;
            }

            // Only the unique id and facility id are copied; other encounter columns are not read.
            encounter = new DohEncounter();
            claim.AddEncounter(encounter);
            encounter.UniqueId = encounterUniqueId;
            encounter.FacilityId = encounterFacilityId.ToSourceableString();
        }

        /// <summary>
        /// Parses the activity.
        /// </summary>
        /// <param name="claim">The claim.</param>
        /// <param name="dataReader">The data reader.</param>
        private void ParseActivity(DohRootObject claim, IDataReader dataReader)
        {
            // Unlike encounters, activities are not capped: a claim gains one activity per
            // distinct unique id across all its rows.
            var activityUniqueId = dataReader["activityuniqueid"].ToString().Clear();
            if (string.IsNullOrWhiteSpace(activityUniqueId))
            {
                return;
            }

            // Matching is by UniqueId only, so a repeated row for an existing activity changes
            // nothing, even if its other columns differ.
            var activity = claim.Activities.SingleOrDefault(x => x.UniqueId == activityUniqueId);

            if (activity != null)
            {
                return;
            }

            activity = new DohActivity();
            // Attached before the fields are set, as with claims and encounters.
            claim.AddActivity(activity);
            activity.UniqueId = activityUniqueId;
            activity.Id = dataReader["activityid"].ToString().ToSourceableString();
            activity.Start = dataReader["activitystart"].ToString().ToSourceableNullableDateTime("yyyy-MM-dd HH:mm:ss.fff");
            activity.Type = dataReader["activitytype"].ToString().ToSourceableActivityType();
            activity.Code = dataReader["activitycode"].ToString().ToSourceableString();
            // Quantity and the money columns below all go through ToSourceableNullableDecimal.
            activity.Quantity = dataReader["activityquantity"].ToString().ToSourceableNullableDecimal();
            activity.Net = dataReader["activitynet"].ToString().ToSourceableNullableDecimal();
            activity.List = dataReader["activitylist"].ToString().ToSourceableNullableDecimal();
            activity.OrderingClinician = dataReader["activityorderingclinician"].ToString().ToSourceableString();
            activity.Clinician = dataReader["activityclinician"].ToString().ToSourceableString();
            activity.PriorAuthorizationId = dataReader["activitypriorauthorizationid"].ToString().ToSourceableString();
            activity.Gross = dataReader["activitygross"].ToString().ToSourceableNullableDecimal();
            activity.PatientShare = dataReader["activitypatientshare"].ToString().ToSourceableNullableDecimal();
            activity.PaymentAmount = dataReader["activitypaymentamount"].ToString().ToSourceableNullableDecimal();
            activity.DenialCode = dataReader["activitydenialcode"].ToString().ToSourceableString();
        }
    }
}
