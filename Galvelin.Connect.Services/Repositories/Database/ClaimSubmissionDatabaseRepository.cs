/*
 * Builds claim-submission object trees from flat database rows and writes them back. Each reader
 * row carries the columns for one claim, plus at most one encounter, diagnosis, diagnosis info,
 * activity, observation and resubmission. The parse methods walk the rows and use each entity's
 * unique id column to either create that child once or reuse it, rebuilding claim → encounters,
 * diagnoses → dx info, activities → observations. The public entry points differ only in where
 * claims collect: a base-class transaction, a list keyed by claim unique id, or one new
 * transaction. SaveTransaction writes the header and then each claim's parts through repositories
 * sharing one database infrastructure, inside one database transaction that is rolled back on any
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Transactions.Haad;
using Galvelin.Common.Entities;
using Galvelin.Common.Primitives;
using Galvelin.Common.Repositories.Db;
using Galvelin.Connect.Dto;

namespace Galvelin.Connect.Services.Repositories.Database
{
    [Obsolete("ClaimSubmissionDatabaseRepository is obsolete and not used anymore.")]
    public class ClaimSubmissionDatabaseRepository : DatabaseRepositoryBase
    {
        /// <summary>
        /// Reads every remaining row and merges each row's claim parts into the transaction that
        /// the base CreateTransaction supplies for that row. The result is the base Transactions
        /// collection, so how rows map to transactions depends on the base class. Throws
        /// ArgumentNullException on a null reader.
        /// </summary>
        public override IList<PostOfficeTransaction> ParseDataReader(IDataReader dataReader)
        {
            if (dataReader == null)
                throw new ArgumentNullException("dataReader");

            // The reader is consumed forward once and is left exhausted, so a reader passed here
            // cannot be parsed again by another method.
            while (dataReader.Read())
            {
                PostOfficeTransaction transaction = CreateTransaction<ClaimSubmissionTransaction>(dataReader);
                ParseClaim(transaction, dataReader);
            }

            return Transactions;
        }

        /// <summary>
        /// Builds a new list in which rows sharing a claimuniqueid become one claim, and rows with
        /// a blank claimuniqueid are skipped. An empty reader gives an empty list, never null.
        /// </summary>
        public IEnumerable<DohRootObject> ParseClaims(IDataReader dataReader)
        {
            if (dataReader == null)
                throw new ArgumentNullException("dataReader");

            List<DohRootObject> claimsList = new List<DohRootObject>();
            while (dataReader.Read())
            {
                // The list is passed by ref, but the helper only adds claims to it and never
                // replaces it.
                ParseClaim(ref claimsList, dataReader);
            }

            return claimsList;
        }

        /// <summary>
        /// Reads all rows into one fresh transaction and returns its first claim. It returns null
        /// when the reader has no rows or no row has a non-blank claimid. Rows from different
        /// claims still land in the same transaction, but only the first claim is returned.
        /// </summary>
        public DohRootObject ParseClaim(IDataReader dataReader)
        {
            if (dataReader == null)
                throw new ArgumentNullException("dataReader");

            ClaimSubmissionTransaction claimSubmissionTransaction = new ClaimSubmissionTransaction();
            while (dataReader.Read())
            {
                ////////// Transaction /////////////
                string transactionUniqueId = dataReader["claimheaderuniqueid"].ToString();
                // Only the first row sets the transaction's unique id, so a different
                // claimheaderuniqueid on later rows is ignored.
                if (claimSubmissionTransaction.UniqueId == null)
                {
                    claimSubmissionTransaction.UniqueId = transactionUniqueId;
                }

                ParseClaim(claimSubmissionTransaction, dataReader);
            }

            return claimSubmissionTransaction.RootObjects.FirstOrDefault();
        }

        /// <summary>
        /// Merges one row into a transaction and returns the claim it touched. A blank claimid
        /// returns null and adds nothing. When the argument is not a ClaimSubmissionTransaction, a
        /// detached claim is built, filled and returned without being stored anywhere.
        /// </summary>
        private DohRootObject ParseClaim(PostOfficeTransaction claimSubmissionTransaction, IDataReader dataReader)
        {
            string claimId = dataReader["claimid"].ToString().Clear();
            if (String.IsNullOrWhiteSpace(claimId))
                return null;

            ClaimSubmissionTransaction transaction = claimSubmissionTransaction as ClaimSubmissionTransaction;
            // SingleOrDefault is used, so two stored claims matching the id would throw rather
            // than one of them being picked.
            DohRootObject claim = transaction == null ? new DohRootObject() : 
                transaction.RootObjects.SingleOrDefault(x => x.Id == claimId);
            if (claim == null)
            {
                claim = new DohRootObject();
                transaction.AddRootObject(claim);
            }

            ////////// Claim /////////////
            claim.Id = dataReader["claimid"].ToString().ToSourceableString();
            claim.UniqueId = dataReader["claimuniqueid"].ToString().Clear();
            claim.IdPayer = dataReader["claimidpayer"].ToString().ToSourceableString();
            claim.Member.Id = dataReader["claimmemberid"].ToString().ToSourceableString();
            claim.PayerId = dataReader["claimpayerid"].ToString().ToSourceableString();
            claim.ProviderId = dataReader["claimproviderid"].ToString().ToSourceableString();
            claim.Member.EmiratesIdNumber = dataReader["claimemiratesidnumber"].ToString().ToSourceableString();
            claim.Gross = dataReader["claimgross"].ToString().ToSourceableNullableDecimal();
            claim.PatientShare = dataReader["claimpatientshare"].ToNullableDecimal().ToSourceableNullableDecimal();
            claim.Net = dataReader["claimnet"].ToNullableDecimal().ToSourceableNullableDecimal();
            claim.DateSettlement = dataReader["claimdatesettlement"].ToNullableDateTime().ToSourceableNullableDateTime();
            claim.PackageName = dataReader["contractpackagename"].ToString().ToSourceableString();

            ////////// Encounter /////////////
            ParseEncounter(claim, dataReader);

            ////////// DIAGNOSIS /////////////
            ParseDiagnosis(claim, dataReader);

            ////////// Activity /////////////
            DohActivity activity = ParseActivity(claim, dataReader);

            ////////// Observation /////////////
            if (activity != null)
                ParseObservation(activity, dataReader);

            ////////// Resubmission /////////////
            ParseResubmission(claim, dataReader);

            return claim;
        }

        /// <summary>
        /// A claim is created, and its header and member fields are read, only on the first row
        /// with a given claimuniqueid. Later rows for that claim contribute only children. Throws
        /// ArgumentNullException on a null list or reader.
        /// </summary>
        private void ParseClaim(ref List<DohRootObject> claimsList, IDataReader dataReader)
        {
            if (claimsList == null)
                throw new ArgumentNullException("claimsList");
            if (dataReader == null)
                throw new ArgumentNullException("dataReader");

            string claimId = dataReader["claimuniqueid"].ToString().Clear();
            if (String.IsNullOrWhiteSpace(claimId))
                return;

            // Matching is on UniqueId, which for claims created here is the same cleared
            // claimuniqueid string assigned below, so the lookup finds earlier rows' claims.
            DohRootObject claim = claimsList.FirstOrDefault(x => x.UniqueId == claimId);
            if (claim == null)
            {
                claim = new DohRootObject
                {
                    Id = dataReader["claimid"].ToString().ToSourceableString(),
                    UniqueId = claimId,
                    IdPayer = dataReader["claimidpayer"].ToString().ToSourceableString(),
                };

                claim.Member.Id = dataReader["claimmemberid"].ToString().ToSourceableString();
                claim.PayerId = dataReader["claimpayerid"].ToString().ToSourceableString();
                claim.ProviderId = dataReader["claimproviderid"].ToString().ToSourceableString();
                claim.Member.EmiratesIdNumber = dataReader["claimemiratesidnumber"].ToString().ToSourceableString();
                claim.Gross = dataReader["claimgross"].ToNullableDecimal().ToSourceableNullableDecimal();
                claim.PatientShare = dataReader["claimpatientshare"].ToNullableDecimal().ToSourceableNullableDecimal();
                claim.Net = dataReader["claimnet"].ToNullableDecimal().ToSourceableNullableDecimal();
                claim.DateSettlement = dataReader["claimdatesettlement"].ToNullableDateTime().ToSourceableNullableDateTime();
                claim.PackageName = dataReader["contractpackagename"].Clear().ToSourceableString();

                // Member clinical details come only from the row that created the claim.
                ParseMember(claim, dataReader);

                claimsList.Add(claim);
            }

            ////////// Encounter /////////////
            ParseEncounter(claim, dataReader);

            ////////// DIAGNOSIS /////////////
            ParseDiagnosis(claim, dataReader);

            ////////// Activity /////////////
            DohActivity activity = ParseActivity(claim, dataReader);

            ////////// Observation /////////////
            if (activity != null)
                ParseObservation(activity, dataReader);

            ////////// Resubmission /////////////
            ParseResubmission(claim, dataReader);
        }

        /// <summary>
        /// Fills the member's clinical details from the current row. Breastfeeding status and
        /// gender fall back to Unknown with no source text when the indexer yields null. Birth
        /// date, weight, amenorrhoea weeks and creatinine clearance go through the nullable
        /// converters.
        /// </summary>
        private void ParseMember(DohRootObject claim, IDataReader dataReader)
        {
            claim.Member.BirthDate = dataReader["memberbirthdate"].ToNullableDateTime().ToSourceableNullableDateTime();
            claim.Member.AmenorrhoeaWeeks = dataReader["memberamenorrhoeaweeks"].ToNullableInteger().ToSourceableNullableInt();
            claim.Member.BreastfeedingStatus = dataReader["memberbreastfeedingstatus"] == null ? new Sourceable<string, BreastfeedingStatusEnum>(null, BreastfeedingStatusEnum.Unknown) :
                                               dataReader["memberbreastfeedingstatus"].ToString().ToSourceableBreastfeedingStatus();
            claim.Member.Gender = dataReader["membergender"] == null ? new Sourceable<string, PersonGenderEnum>(null, PersonGenderEnum.Unknown) :
                                  dataReader["membergender"].ToString().ToSourceablePersonGender();
            claim.Member.Weight = dataReader["memberweight"].ToNullableInteger().ToSourceableNullableInt();
            claim.Member.CreatinineClearance = dataReader["membercreatinineclearance"].ToNullableDecimal().ToSourceableNullableDecimal();
        }

        /// <summary>
        /// Adds an encounter only the first time its encounteruniqueid appears on the claim. A
        /// blank id, or an id already present, leaves the claim unchanged, so later rows never
        /// alter an encounter's fields.
        /// </summary>
        private void ParseEncounter(DohRootObject claim, IDataReader dataReader)
        {
            string encounterUniqueId = dataReader["encounteruniqueid"].ToString().Clear();
            if (String.IsNullOrWhiteSpace(encounterUniqueId))
                return;

            DohEncounter encounter = claim.Encounters.SingleOrDefault(x => x.UniqueId == encounterUniqueId);
            if (encounter != null)
                return;

            encounter = new DohEncounter();
            // The encounter is attached before its fields are set; the same object is then filled,
            // so the attached encounter carries them.
            claim.AddEncounter(encounter);

            encounter.UniqueId = encounterUniqueId;
            encounter.FacilityId = dataReader["encounterfacilityid"].ToString().ToSourceableString();
            encounter.Type = dataReader["encountertype"].ToString().ToSourceableEncounterType();
            encounter.PatientId = dataReader["encounterpatientid"].ToString().ToSourceableString();
            encounter.EligibilityIdPayer = dataReader["encountereligibilityidpayer"].ToString().ToSourceableString();
            encounter.Start = dataReader["encounterstart"].ToNullableDateTime().ToSourceableNullableDateTime();
            encounter.End = dataReader["encounterend"].ToNullableDateTime().ToSourceableNullableDateTime();
            encounter.StartType = dataReader["encounterstarttype"].ToString().ToSourceableDohEncounterStartType();
            encounter.EndType = dataReader["encounterendtype"].ToString().ToSourceableEncounterEndType();
            encounter.TransferSource = dataReader["encountertransfersource"].ToString().ToSourceableString();
            encounter.TransferDestination = dataReader["encountertransferdestination"].ToString().ToSourceableString();
        }

        /// <summary>
        /// Diagnoses follow the same first-occurrence rule as encounters, keyed by
        /// diagnosisuniqueid, with one difference: an existing diagnosis still receives any new dx
        /// info from the current row.
        /// </summary>
        private void ParseDiagnosis(DohRootObject claim, IDataReader dataReader)
        {
            string diagnosisUniqueId = dataReader["diagnosisuniqueid"].ToString().Clear();
            if (String.IsNullOrWhiteSpace(diagnosisUniqueId))
                return;

            DohDiagnosis diagnosis = claim.Diagnoses.SingleOrDefault(x => x.UniqueId == diagnosisUniqueId);
            if (diagnosis != null)
            {
                ParseDxInfo(diagnosis, dataReader);
                return;
            }

            diagnosis = new DohDiagnosis();
            claim.AddDiagnosis(diagnosis);

            diagnosis.UniqueId = diagnosisUniqueId;
            diagnosis.Type = dataReader["diagnosistype"].ToString().ToSourceableDohDiagnosisType();
            diagnosis.Code = dataReader["diagnosiscode"].ToString().ToSourceableString();

            // DxInfo is parsed on every row, so a dxinfo that appears only on a later row for a
            // diagnosis already seen is still added.
            ParseDxInfo(diagnosis, dataReader);
        }

        /// <summary>
        /// Adds a dx info under the diagnosis once per dxinfouniqueid. Blank or already-present ids
        /// are ignored, so repeated join rows do not duplicate it.
        /// </summary>
        private void ParseDxInfo(DohDiagnosis diagnosis, IDataReader dataReader)
        {
            string dxInfoUniqueId = dataReader["dxinfouniqueid"].ToString().Clear();
            if (String.IsNullOrWhiteSpace(dxInfoUniqueId))
                return;

            DohDxInfo dxInfo = diagnosis.DxInfoIndicators.SingleOrDefault(x => x.UniqueId == dxInfoUniqueId);
            if (dxInfo != null)
                return;

            dxInfo = new DohDxInfo();
            diagnosis.AddDxInfoIndicator(dxInfo);

            dxInfo.UniqueId = dxInfoUniqueId;
            dxInfo.Type = dataReader["dxinfotype"].ToString().ToSourceableDohDxInfoType();
            dxInfo.Code = dataReader["dxinfocode"].ToString().ToSourceableString();
        }

        /// <summary>
        /// Returns the row's activity, whether new or already on the claim, so the caller can
        /// attach this row's observation to it. Returns null when the row has no activity id, which
        /// also skips observation parsing. Example: rows (A1, O1) and (A1, O2) give one activity A1
        /// with observations O1 and O2.
        /// </summary>
        private DohActivity ParseActivity(DohRootObject claim, IDataReader dataReader)
        {
            string activityUniqueId = dataReader["activityuniqueid"].ToString().Clear();
            if (String.IsNullOrWhiteSpace(activityUniqueId))
                return null;

            DohActivity activity = claim.Activities.SingleOrDefault(x => x.UniqueId == activityUniqueId);
            if (activity != null)
                return activity;

            activity = new DohActivity();
            claim.AddActivity(activity);

            activity.UniqueId = activityUniqueId;
            activity.Id = dataReader["activityid"].ToString().ToSourceableString();
            // The start text is parsed with the day-first pattern dd/MM/yyyy HH:mm. A null indexer
            // value gives a Sourceable holding neither text nor date.
            activity.Start = dataReader["activitystart"] == null ? new Sourceable<string, DateTime?>(null, (DateTime?)null) : dataReader["activitystart"].ToString().ToSourceableNullableDateTime("dd/MM/yyyy HH:mm");
            activity.Type = dataReader["activitytype"].ToString().ToSourceableActivityType();
            activity.Code = dataReader["activitycode"].ToString().ToSourceableString();
            // Quantity and net are converted from their text form by the nullable decimal
            // converter, with the same null fallback as the start time.
            activity.Quantity = dataReader["activityquantity"] == null ? new Sourceable<string, Decimal?>(null, (Decimal?)null) : dataReader["activityquantity"].ToString().ToSourceableNullableDecimal();
            activity.Net = dataReader["activitynet"] == null ? new Sourceable<string, Decimal?>(null, (Decimal?)null) : dataReader["activitynet"].ToString().ToSourceableNullableDecimal();
            activity.OrderingClinician = dataReader["activityorderingclinician"].ToString().ToSourceableString();
            activity.Clinician = dataReader["activityclinician"].ToString().ToSourceableString();
            activity.PriorAuthorizationId = dataReader["activitypriorauthorizationid"].ToString().ToSourceableString();
            return activity;
        }

        /// <summary>
        /// Adds an observation to the activity once per observationuniqueid. Blank or
        /// already-present ids are ignored.
        /// </summary>
        private void ParseObservation(DohActivity activity, IDataReader dataReader)
        {
            string observationUniqueId = dataReader["observationuniqueid"].ToString().Clear();
            if (String.IsNullOrWhiteSpace(observationUniqueId))
                return;

            DohObservation observation = activity.Observations.SingleOrDefault(x => x.UniqueId == observationUniqueId);
            if (observation != null)
                return;

            observation = new DohObservation();
            activity.AddObservation(observation);

            observation.UniqueId = observationUniqueId;
            observation.Type = dataReader["observationtype"].ToString().ToSourceableDohObservationType();
            observation.Code = dataReader["observationcode"].ToString().ToSourceableString();
            observation.Value = dataReader["observationvalue"].ToString().ToSourceableString();
            observation.ValueType = dataReader["observationvaluetype"].ToString().ToSourceableString();
        }

        /// <summary>
        /// Fills the claim's resubmission from the first row that carries it. This happens only
        /// when all three resubmission columns exist in the result set. Once the claim reports a
        /// resubmission, later rows are ignored.
        /// </summary>
        private void ParseResubmission(DohRootObject claim, IDataReader dataReader)
        {
            // check whether data reader has resubmission fields
            if (!HasResubmission(dataReader))
                return;

            // check whether resubmission already exist
            if (claim.HasResubmission())
                return;
            
            claim.Resubmission.Type = dataReader["resubmissiontype"].ToString().ToSourceableResubmissionType();
            claim.Resubmission.Comment = dataReader["resubmissioncomment"].ToString().ToSourceableString();

            // resubmission attachment
            string resubmissionAttachment = dataReader["resubmissionattachment"].ToString();
            // A blank attachment leaves Attachment unset. Otherwise the raw text is kept alongside
            // an Attachment built from it with the Base64 file extension type.
            if (!String.IsNullOrWhiteSpace(resubmissionAttachment))
            {
                claim.Resubmission.Attachment = new Sourceable<string, Attachment>(resubmissionAttachment,
                    new Attachment(resubmissionAttachment, FileExtensionType.Base64));
            }
        }

        /// <summary>
        /// Checks column names, not values, ignoring case. It returns true once the three
        /// resubmission names have been counted. Example: ResubmissionType, resubmissioncomment and
        /// RESUBMISSIONATTACHMENT bring the count to 3 at the third match.
        /// </summary>
        private bool HasResubmission(IDataReader dataReader)
        {
            int i = 0;
            for (int j = 0; j < dataReader.FieldCount; j++)
            {
                if (dataReader.GetName(j).Equals("resubmissiontype", StringComparison.InvariantCultureIgnoreCase))
                    i++;
                if (dataReader.GetName(j).Equals("resubmissioncomment", StringComparison.InvariantCultureIgnoreCase))
                    i++;
                if (dataReader.GetName(j).Equals("resubmissionattachment", StringComparison.InvariantCultureIgnoreCase))
                    i++;
                // Testing inside the loop stops the scan as soon as all three names are found,
                // instead of reading the remaining columns.
                if (i == 3)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Persists a claim submission transaction. Throws ArgumentNullException for a null
        /// transaction, null connection details or a null connection string. Throws a plain
        /// Exception for any other transaction type.
        /// </summary>
        public override void SaveTransaction(PostOfficeTransaction transaction, DbConnectionDetails dbConnectionDetails)
        {
            if (transaction == null)
                throw new ArgumentNullException("transaction");
            if (dbConnectionDetails == null)
                throw new ArgumentNullException("dbConnectionDetails");

            if (dbConnectionDetails.ConnectionString == null)
                throw new ArgumentNullException("dbConnectionDetails", ERROR_CONNECTION_STRING_NOT_SPECIFIED);

            // The infrastructure implementation is chosen by the configured database type.
            IDbInfrastructure dbInfrastructure = DbInfrastructureFactory.Create(dbConnectionDetails.DatabaseType);
            try
            {
                dbInfrastructure.Initialize(dbConnectionDetails.ConnectionString, 30);

                ////   DOH Bulk Claims Import  ////
                if (!(transaction is ClaimSubmissionTransaction))
                    throw new Exception(String.Format("Transaction type {0} is not supported.", transaction.GetType()));

                // Every repository gets the same infrastructure instance, so their inserts run
                // through the connection and transaction that are started below.
                Repositories.Database.HeaderRepository headerRepository =
                    new Repositories.Database.HeaderRepository {DbInfrastructure = dbInfrastructure};
                Repositories.Database.EncounterRepository encounterRepository =
                        new Repositories.Database.EncounterRepository { DbInfrastructure = dbInfrastructure };
                Repositories.Database.DiagnosisRepository diagnosisRepository =
                       new Repositories.Database.DiagnosisRepository { DbInfrastructure = dbInfrastructure };
                Repositories.Database.ActivityRepository activityRepository =
                       new Repositories.Database.ActivityRepository { DbInfrastructure = dbInfrastructure };
                Repositories.Database.ObservationRepository observationRepository =
                        new Repositories.Database.ObservationRepository { DbInfrastructure = dbInfrastructure };
                Repositories.Database.ClaimRepository claimRepository =
                        new Repositories.Database.ClaimRepository { DbInfrastructure = dbInfrastructure };
                Repositories.Database.ResubmissionRepository resubmissionRepository =
                        new Repositories.Database.ResubmissionRepository { DbInfrastructure = dbInfrastructure };
                Repositories.Database.ContractRepository contractRepository =
                        new Repositories.Database.ContractRepository { DbInfrastructure = dbInfrastructure };

                ClaimSubmissionTransaction claimSubmissionTransaction = (ClaimSubmissionTransaction)transaction;
                
                // Start Transaction
                dbInfrastructure.StartTransaction();

                // Save Resource
                headerRepository.Insert(claimSubmissionTransaction);

                // For each claim, the write order is: the claim row, its encounters, its
                // diagnoses, each activity followed by its observations, then the resubmission,
                // then the contract.
                foreach (DohRootObject claim in claimSubmissionTransaction.RootObjects)
                {
                    // A null claim ends the loop, and the claims already inserted are committed.
                    if (claim == null)
                        break;

                    // The claim is inserted before any of its children.
                    claimRepository.Insert(claim);

                    // save encounter
                    if (claim.HasEncounter())
                    {
                        foreach (DohEncounter encounter in claim.Encounters)
                        {
                            encounterRepository.Insert(encounter);
                        }
                    }

                    // save diagnosis
                    if (claim.HasDiagnosis())
                    {
                        foreach (DohDiagnosis diagnosis in claim.Diagnoses)
                        {
                            diagnosisRepository.Insert(diagnosis);
                        }
                    }

                    // save activity
                    if (claim.HasActivity())
                    {
                        foreach (DohActivity activity in claim.Activities)
                        {
                            activityRepository.Insert(activity);

                            // save observation
                            if (activity.HasObservation())
                            {
                                foreach (DohObservation observation in activity.Observations)
                                {
                                    observationRepository.Insert(observation);
                                }
                            }
                        }
                    }

                    // save resubmission
                    if (claim.HasResubmission())
                    {
                        // The resubmission repository receives the whole claim rather than the
                        // resubmission object.
                        resubmissionRepository.Insert(claim);
                    }

                    // A contract is written only when the claim has a non-blank package name. Its
                    // parent is the claim's member.
                    if (!String.IsNullOrWhiteSpace(claim.PackageName))
                    {
                        DohContract contract = new DohContract { PackageName = claim.PackageName, Parent = claim.Member };
                        contractRepository.Insert(contract);
                    }
                }

                // Commit Transaction
                dbInfrastructure.CommitTransaction();
            }
            catch (Exception)
            {
                // Any exception inside the try triggers a rollback; throw then rethrows the
                // original exception with its stack trace intact.
                dbInfrastructure.RollBackTransaction();
                throw;
            }
        }
    }
}
