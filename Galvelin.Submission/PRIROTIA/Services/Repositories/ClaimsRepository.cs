/*
 * Reads and updates claims through Dapper, using the connection from DbInfrastructure and passing
 * DbInfrastructure.Transaction to every write so the writes join the caller's transaction when one
 * is open. Each method disposes the connection only when no transaction is active. The search
 * methods build a WHERE fragment in PrepareWhereClause and splice it, together with a checked sort
 * column and a fixed ASC or DESC, into SQL templates with string.Format, while criteria values
 * travel as Dapper parameters. Multi-mapped rows are folded into one Claim per Id by ProcessClaim.
 * Failures are logged and rethrown as SubmissionDatabaseException wrapping the original.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dapper;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Galvelin.Submission.PRIROTIA.Entities;
using Galvelin.Submission.PRIROTIA.Services.Repositories.Contracts;
using Galvelin.Submission.Exceptions;
using Galvelin.Submission.Resources;

namespace Galvelin.Submission.PRIROTIA.Services.Repositories
{
    public class ClaimsRepository : BaseRepository, IClaimsRepository
    {
        /// <summary>
        /// Anchored to the whole string, so only letters, digits, underscore, dot and square
        /// brackets pass: "Claim.CreationDate" or "[Patient].[LastName]" match, but "CreationDate
        /// DESC" fails on the space, so no extra SQL can ride along with the column name.
        /// </summary>
        private static readonly Regex SortablePropertyPattern = new Regex(@"^[A-Za-z0-9_\.\[\]]+$");

        public ClaimsRepository(IDbInfrastructure dbInfrastructure)
            : base(dbInfrastructure)
        {
        }

        /// <summary>
        /// For each claim, the activities are updated, the diagnoses are replaced, and then the
        /// claim row is updated; once all claims are done, their transaction ids are cleared. Every
        /// statement uses the shared transaction, so a caller's rollback undoes the whole batch.
        /// </summary>
        public void UpdateClaims(IList<Claim> claims)
        {
            // This check sits outside the try, so the ArgumentNullException reaches the caller
            // unwrapped; an empty list gets a connection but runs no statements.
            if (claims == null)
            {
                throw new ArgumentNullException("claims");
            }
            try
            {
                // The connection may be the one held by an open transaction, which is why disposal
                // further down depends on DbInfrastructure.Transaction.
                var connection = DbInfrastructure.CreateOrGetExistingConnection();

                foreach (Claim claim in claims)
                {
                    //Update activity's modifier(s)
                    foreach (var activity in claim.Activities)
                    {
                        // Dapper binds the activity's properties by name to the parameters of
                        // UpdateActivity.
                        connection.Execute(SqlQueries.UpdateActivity, activity, DbInfrastructure.Transaction, COMMAND_TIMEOUT);
                    }
                    //Delete existing diagnosis records for given claim: diagnosis is always new when the user change insurance plan
                    connection.Execute(SqlQueries.DeleteDiagnosisByEncounterId, claim.Encounter, DbInfrastructure.Transaction, COMMAND_TIMEOUT);

                    //Insert new diagnosis records for given claim
                    foreach (var diagnosis in claim.Diagnoses)
                    {
                        // Inserting only after the delete makes the stored diagnoses follow
                        // claim.Diagnoses instead of piling up on top of the old rows.
                        connection.Execute(SqlQueries.AddDiagnosis, diagnosis, DbInfrastructure.Transaction, COMMAND_TIMEOUT);
                    }

                    //Finally, update claim record in database
                    connection.Execute(SqlQueries.UpdateClaim, claim, DbInfrastructure.Transaction, COMMAND_TIMEOUT);
                }

                /*Set transaction id of passed claims to null. What it means is: 
                  claims passed to this method could have newly generated transaction id, 
                  in that case previous validation messages have to already be deleted by BL layer (records in database as well), 
                  because of that, validation messages that should be shown to user are those that are generated after file submission which has yet to be saved in database
                  at this state.
                  Therefore we want to make sure that claims with empty transaction id are still shown in UI after save and search without any warning.
                */
                var chunkedTransactionIdList = (from claim in claims
                                                select claim.TransactionUniqueId)
                    .Where(x => !string.IsNullOrWhiteSpace(x))
                    .Distinct()
                    .ToList()
                    .Chunk(1000);
                // Blank and repeated ids have already been dropped; for example, 2,500 distinct
                // ids become chunks of 1000, 1000 and 500, so three statements run, each with its
                // list expanded by Dapper into at most 1000 parameters.
                foreach (var chunk in chunkedTransactionIdList)
                {
                    connection.Execute(SqlQueries.SetClaimsTransactionIdToNull, new { TransactionIdList = chunk }, DbInfrastructure.Transaction, COMMAND_TIMEOUT);
                }

                // With no transaction this call owns the connection and disposes it; with one, the
                // connection stays open for whoever commits.
                if (DbInfrastructure.Transaction == null)
                {
                    connection.Dispose();
                }
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                // Every failure, including SQL errors, reaches callers as
                // SubmissionDatabaseException with the original exception kept as the inner one.
                throw new SubmissionDatabaseException("Claims update was failed.", ex);
            }
        }

        /// <summary>
        /// Returns one page of claims, each with its Encounter and Patient attached, plus a total
        /// count computed with the same WHERE fragment.
        /// </summary>
        public ClaimsPagedList SearchClaims(ClaimSearchCriteria searchCriteria)
        {
            if (searchCriteria == null)
            {
                throw new ArgumentNullException("searchCriteria");
            }
            // Zero is accepted for both values; only negatives are rejected.
            if (searchCriteria.StartRowIndex < 0 || searchCriteria.PageSize < 0)
            {
                throw new ArgumentException("Parameter startRowIndex or pageSize is less zero.");
            }
            try
            {
                var whereClause = PrepareWhereClause(searchCriteria);

                //Get data for current page index 
                searchCriteria.StartRowIndex = searchCriteria.StartRowIndex == 0 ? searchCriteria.StartRowIndex : searchCriteria.StartRowIndex + 1;
                // A non-zero start is moved forward by one and the page size shrinks by one. For
                // example, StartRowIndex 20 and PageSize 10 become 21 and 9, while StartRowIndex 0
                // leaves both unchanged. The index is already positive here whenever it started
                // non-zero. These values are written back into the caller's criteria object, which
                // is the parameter object below.
                searchCriteria.PageSize = searchCriteria.StartRowIndex == 0 ? searchCriteria.PageSize : searchCriteria.PageSize - 1;
                var connection = DbInfrastructure.CreateOrGetExistingConnection();
                try
                {
                    // Argument 0 is the checked sort column, 1 the direction, 2 the WHERE fragment
                    // (string.Format renders null as empty), and 3 the activity join, added only
                    // when SearchText is set because that filter references Activity.RxNumber.
                    var query = string.Format(SqlQueries.SearchClaims, GetSafeSortableProperty(searchCriteria.SortableProperty), searchCriteria.IsAscendingSorted ? "ASC" : "DESC", whereClause, string.IsNullOrWhiteSpace(searchCriteria.SearchText) ? string.Empty : SqlQueries.ActivityJoin);
                    // Each row is split into Claim, Encounter and Patient at the EncounterID and
                    // PatientID columns, and the lambda attaches the last two to the claim, giving
                    // one claim per row.
                    var resultList = connection.Query<Claim, Encounter, Patient, Claim>(query, (c, e, p) =>
                                                                            {
                                                                                c.Encounter = e;
                                                                                c.Patient = p;

                                                                                return c;
                                                                            }, searchCriteria, splitOn: "EncounterID, PatientID", commandTimeout: COMMAND_TIMEOUT).ToList();
                    // The count query reuses the same WHERE fragment, join and parameters, so
                    // TotalCount counts the same filtered set that the page is cut from.
                    query = string.Format(SqlQueries.GetClaimsTotalCount, whereClause, string.IsNullOrWhiteSpace(searchCriteria.SearchText) ? string.Empty : SqlQueries.ActivityJoin);
                    var totalCount = connection.Query<int>(query, searchCriteria, commandTimeout: COMMAND_TIMEOUT).First();

                    return new ClaimsPagedList { List = resultList, TotalCount = totalCount };
                }
                finally
                {
                    // Running in finally means the connection is released on both success and
                    // failure when no transaction owns it.
                    if (DbInfrastructure.Transaction == null) connection.Dispose();
                }
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                throw new SubmissionDatabaseException("Search for claims was failed.", ex);
            }
        }

        /// <summary>
        /// A null list returns null rather than throwing. Ids are split into chunks of 1000 that
        /// are queried in parallel, and each chunk's claims are added to one thread-safe
        /// collection, so the order of the result does not follow the order of the input.
        /// </summary>
        public IList<Claim> GetClaimsByIds(IList<string> claimsIdList)
        {
            if (claimsIdList == null)
                return null;
            try
            {
                var allClaims = new BlockingCollection<Claim>();

                var chunkedClaimsIdList = claimsIdList.Chunk(1000);
                // Exceptions thrown inside the body come out of Parallel.ForEach as an
                // AggregateException, which the catch below logs and wraps.
                Parallel.ForEach(chunkedClaimsIdList, claimsIdListChunk =>
                {
                    var connection = DbInfrastructure.CreateOrGetExistingConnection();
                    try
                    {
                        // These dictionaries are local to one chunk, so the parallel bodies share
                        // nothing but allClaims, and rows from different chunks are never merged.
                        var activitiesList = new Dictionary<string, ClaimActivity>();
                        var diagnosesList = new Dictionary<string, Diagnosis>();
                        var claimsDictionary = new Dictionary<string, Claim>();

                        // Rows arrive as one per claim, activity and diagnosis combination.
                        // Because the insurance plan is passed as null, each patient's
                        // InsurancePlan ends up null. The list Dapper returns, which holds nulls
                        // for repeated claims, is discarded; the results live in claimsDictionary.
                        connection.Query<Claim, Encounter, Patient, ClaimActivity, Diagnosis, Claim>(SqlQueries.GetClaimsByIds,
                                                               (c, e, p, a, d) => { return ProcessClaim(claimsDictionary, c, activitiesList, a, diagnosesList, d, p, null, e); },
                                                               new { ClaimsIdList = claimsIdListChunk }, splitOn: "EncounterID, PatientID, ActivityID, DiagnosisID", commandTimeout: COMMAND_TIMEOUT).ToList();

                        foreach (var claim in claimsDictionary.Values)
                        {
                            allClaims.Add(claim);
                        }
                    }
                    finally
                    {
                        if (DbInfrastructure.Transaction == null) connection.Dispose();
                    }
                });

                // This runs after Parallel.ForEach has returned, so every chunk has finished
                // adding.
                return allClaims.ToList();
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                throw new SubmissionDatabaseException("Get claims by ids was failed.", ex);
            }
        }

        /// <summary>
        /// Unlike SearchClaims, StartRowIndex and PageSize are only validated and handed to the
        /// template as parameters, not adjusted. Rows are folded into claims that carry activities,
        /// diagnoses, encounter, patient and the patient's insurance plan.
        /// </summary>
        public IList<Claim> SearchClaimsWithActivitiesAndDiagnoses(ClaimSearchCriteria searchCriteria)
        {
            if (searchCriteria == null)
            {
                throw new ArgumentNullException("searchCriteria");
            }
            if (searchCriteria.StartRowIndex < 0 || searchCriteria.PageSize < 0)
            {
                throw new ArgumentException("Parameter startRowIndex or pageSize is less zero.");
            }
            try
            {
                var whereClause = PrepareWhereClause(searchCriteria);

                var connection = DbInfrastructure.CreateOrGetExistingConnection();
                try
                {
                    // The template takes only the sort column, the direction and the WHERE
                    // fragment; no activity join argument is supplied.
                    var linkQuery = string.Format(SqlQueries.SearchClaimWithActivitiesAndDiagnoses, GetSafeSortableProperty(searchCriteria.SortableProperty),
                                                  searchCriteria.IsAscendingSorted ? "ASC" : "DESC", whereClause);

                    var activitiesList = new Dictionary<string, ClaimActivity>();
                    var diagnosesList = new Dictionary<string, Diagnosis>();
                    var claimsDictionary = new Dictionary<string, Claim>();

                    // Each row is split into six objects at the listed id columns; the
                    // InsurancePlan part is attached to the patient by ProcessClaim.
                    connection.Query<Claim, Encounter, Patient, ClaimActivity, Diagnosis, InsurancePlan, Claim>(linkQuery,
                                                           (c, e, p, a, d, i ) => { return ProcessClaim(claimsDictionary, c, activitiesList, a, diagnosesList, d, p, i , e); },
                                                           searchCriteria, splitOn: "EncounterID, PatientID, ActivityID, DiagnosisID, InsurancePlanID", commandTimeout: COMMAND_TIMEOUT).ToList();

                    
                    return claimsDictionary.Values.ToList();
                }
                finally
                {
                    if (DbInfrastructure.Transaction == null) connection.Dispose();
                }
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                throw new SubmissionDatabaseException("Search for claims was failed.", ex);
            }
        }

        /// <summary>
        /// Only the creation date bounds filter this search, and there is no check on StartRowIndex
        /// or PageSize. Diagnoses are not mapped, so ProcessClaim leaves Claim.Diagnoses untouched
        /// here.
        /// </summary>
        public IList<Claim> SearchDispensedClaimedClaimsWithActivities(ClaimSearchCriteria searchCriteria)
        {
            if (searchCriteria == null)
            {
                throw new ArgumentNullException("searchCriteria");
            }
            try
            {
                // With isOnlyDates, Payer, StatusOption and SearchText are ignored even when they
                // are set.
                var whereClause = PrepareWhereClause(searchCriteria, isOnlyDates: true);

                var connection = DbInfrastructure.CreateOrGetExistingConnection();
                try
                {
                    // Only the WHERE fragment is formatted in; no sort column or direction is
                    // supplied to this template.
                    var linkQuery = string.Format(SqlQueries.SearchDispensedClaimedClaimsWithActivities, whereClause);

                    var activitiesList = new Dictionary<string, ClaimActivity>();
                    var claimsDictionary = new Dictionary<string, Claim>();

                    connection.Query<Claim, Encounter, Patient, ClaimActivity, InsurancePlan, Claim>(linkQuery,
                                                           (c, e, p, a, i) => { return ProcessClaim(claimsDictionary, c, activitiesList, a, null, null, p, i, e); },
                                                           searchCriteria, splitOn: "EncounterID, PatientID, ActivityID, InsurancePlanID", commandTimeout: COMMAND_TIMEOUT).ToList();


                    return claimsDictionary.Values.ToList();
                }
                finally
                {
                    if (DbInfrastructure.Transaction == null) connection.Dispose();
                }
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                throw new SubmissionDatabaseException("Search for claims was failed.", ex);
            }
        }

        /// <summary>
        /// Null or empty values are returned unchanged and are formatted into the template as empty
        /// text. Any other value must match SortablePropertyPattern, or an ArgumentException is
        /// thrown, which the callers' catch wraps in SubmissionDatabaseException.
        /// </summary>
        private static string GetSafeSortableProperty(string sortableProperty)
        {
            if (string.IsNullOrEmpty(sortableProperty) || SortablePropertyPattern.IsMatch(sortableProperty))
                return sortableProperty;
            throw new ArgumentException("Sortable property contains invalid characters.");
        }

        /// <summary>
        /// Each condition is kept in parentheses and refers to criteria values only through named
        /// parameters. The result is null when no condition applies; otherwise it is the conditions
        /// joined with AND and followed by a trailing " AND ".
        /// </summary>
        private string PrepareWhereClause(ClaimSearchCriteria searchCriteria, bool isOnlyDates = false)
        {
            var where = new List<System.Text.StringBuilder>();
            // Both date bounds are inclusive.
            if (searchCriteria.CreationDateFrom.HasValue)
            {
                where.Add(new System.Text.StringBuilder("(Claim.CreationDate >= @CreationDateFrom)"));
            }

            if (searchCriteria.CreationDateTo.HasValue)
            {
                where.Add(new System.Text.StringBuilder("(Claim.CreationDate <= @CreationDateTo)"));
            }

            if (!isOnlyDates)
            {
                if (!string.IsNullOrWhiteSpace(searchCriteria.Payer))
                {
                    where.Add(new System.Text.StringBuilder("(Claim.PayerId=@Payer)"));
                }

                // A null StatusOption or the All value adds no status condition.
                if (searchCriteria.StatusOption != null && searchCriteria.StatusOption.Value != Connect.StatusEnum.All)
                {
                    where.Add(new System.Text.StringBuilder("(Claim.Status = @Status)"));
                }

                // This substring match over claim, patient and activity columns needs the query to
                // join Patient and Activity; SearchClaims adds SqlQueries.ActivityJoin for this
                // case.
                if (!string.IsNullOrWhiteSpace(searchCriteria.SearchText))
                {
                    where.Add(new System.Text.StringBuilder(@"(claim.ClaimID LIKE '%' + @SearchText + '%' 
                           OR patient.FirstName LIKE '%' + @SearchText + '%'
                           OR patient.LastName LIKE '%' + @SearchText + '%'
                           OR patient.InsuranceMemberID LIKE '%' + @SearchText + '%'
                           OR patient.MRN LIKE '%' + @SearchText + '%'
                           OR patient.EmiratesIDNumber LIKE '%' + @SearchText + '%'
                           OR Activity.RxNumber LIKE '%' + @SearchText + '%')"));
                }
            }

            // For example, a From date plus a payer gives "(Claim.CreationDate >=
            // @CreationDateFrom) AND (Claim.PayerId=@Payer)"; one condition gives itself; no
            // condition gives null.
            var whereClause = where.Count > 1 ? string.Join(" AND ", where.Select(x => x.ToString())) : where.FirstOrDefault()?.ToString();
            // The trailing " AND " lets the template put its own condition straight after the
            // fragment; a null fragment stays null and adds nothing.
            if (!string.IsNullOrWhiteSpace(whereClause))
                whereClause += " AND ";
            return whereClause;
        }

        /// <summary>
        /// Activities and diagnoses are de-duplicated by Id through dictionaries shared across the
        /// whole query. Example: claim C1 with activities A1 and A2 and diagnoses D1 and D2 arrives
        /// as four rows. (A1,D1) registers C1 with [A1] and [D1]; (A1,D2) adds D2; (A2,D1) adds A2;
        /// (A2,D2) adds nothing. The claim ends with two of each.
        /// </summary>
        private Claim ProcessClaim(IDictionary<string, Claim> claimsDictionary, Claim claim, IDictionary<string, ClaimActivity> activitiesList,
                                   ClaimActivity activity, IDictionary<string, Diagnosis> diagnosesList, Diagnosis diagnosis,
                                   Patient patient, InsurancePlan insurancePlan, Encounter encounter)
        {
            Claim existingClaim;
            // existingClaim stays null on the first row seen for this claim id.
            claimsDictionary.TryGetValue(claim.Id, out existingClaim);

            if (!activitiesList.ContainsKey(activity.Id))
            {
                if (existingClaim != null)
                {
                    existingClaim.Activities.Add(activity);
                }
                else
                {
                    claim.Activities = new List<ClaimActivity> { activity };
                }
                activitiesList.Add(activity.Id, activity);
            }

            // A null diagnosesList turns off diagnosis handling altogether, as the
            // dispensed-claims search does.
            if (diagnosesList != null && !diagnosesList.ContainsKey(diagnosis.Id))
            {
                if (existingClaim != null)
                {
                    existingClaim.Diagnoses.Add(diagnosis);
                }
                else
                {
                    claim.Diagnoses = new List<Diagnosis> { diagnosis };
                }
                diagnosesList.Add(diagnosis.Id, diagnosis);
            }

            if (existingClaim != null)
            {
                // Repeat rows return null; callers read claimsDictionary, not Dapper's returned
                // list.
                return null;
            }
            // Patient, encounter and plan are taken from the first row for each claim only; later
            // rows' copies are dropped.
            patient.InsurancePlan = insurancePlan;
            claim.Encounter = encounter;
            claim.Patient = patient;
            claimsDictionary.Add(claim.Id, claim);

            return claim;
        }
    }
}
