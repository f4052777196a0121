/*
 * Builds post office transactions from spreadsheet rows, fills them, and normalises their money
 * fields. CreateNewTransaction picks a concrete transaction class for a sub-transaction type and
 * stamps it with sender, receiver, production disposition and the local time. The Add methods
 * attach items to every transaction whose first root object Id equals a claim id. They also use
 * IdTables to check that the id appears on the other worksheets and record any gaps in the
 * verification errors repository. MergeTransactions later regroups these one-claim transactions by
 * sender and receiver into capped batches, and CsCalculations and DohCsNormalizeVat derive totals
 * and VAT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Aladdin.Transactions;
using Galvelin.Connect.Obtatia;
using Galvelin.Connect.Obtatia.Transactions;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Extensions;
using Galvelin.Submission.Repositories;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Resources.TransactionElements;
using Galvelin.Submission.Services.Transactions.TransactionTypes;

namespace Galvelin.Submission.Helper
{
    public class TransactionHelper
    {
        /// <summary>
        /// Year-month pattern used only for the date part of generated file names, giving a
        /// four-digit year, a dash and a two-digit month.
        /// </summary>
        private const string XmlDataFormat = "yyyy-MM";
        
        private static IList<PostOfficeTransaction> FindTransactions(
            IEnumerable<PostOfficeTransaction> transactions, string claimId)
        {
            // Matches on the first root object only, so each transaction is expected to carry a
            // single claim at this stage. A transaction with no root objects makes First throw.
            return transactions.Where(x => (string)x.RootObjects.First().Id == claimId).ToList();
        }

        private static IList<Activity> FindActivities(RootObject rootObject, string activityId)
        {
            // Returns every activity with the given id, so duplicated activity ids all receive the
            // same observation in AddObservation.
            return rootObject.Activities.Where(x => (string)x.Id == activityId).ToList();
        }

        public static PostOfficeTransaction CreateNewTransaction(
            SubTransactionTypeEnum type, string senderId, string receiverId)
        {
            // Every listed type assigns a class, and any other enum value throws
            // ArgumentOutOfRangeException from the default branch.
            PostOfficeTransaction result = null;
            switch (type)
            {
                case SubTransactionTypeEnum.DohClaimSubmission:
                    result = new ClaimSubmissionTransaction();
                    break;
                case SubTransactionTypeEnum.DohRemittanceAdvice:
                    result = new RemittanceAdviceTransaction();
                    break;
                case SubTransactionTypeEnum.DohPersonRegister:
                    result = new Connect.Transactions.Haad.PersonRegisterTransaction();
                    break;
                // The PRIROTIA variant builds the same transaction class as a plain DOH claim
                // submission.
                case SubTransactionTypeEnum.DohClaimSubmissionPrirotia:
                    result = new ClaimSubmissionTransaction();
                    break;
                case SubTransactionTypeEnum.ObtatiaClaimSubmission:
                    result = new ObtatiaClaimSubmissionTransaction();
                    break;
                case SubTransactionTypeEnum.ObtatiaRemittanceAdvice:
                    result = new ObtatiaRemittanceAdviceTransaction();
                    break;
                case SubTransactionTypeEnum.ObtatiaMemberRegister:
                    result = new MemberRegisterTransaction();
                    break;
                case SubTransactionTypeEnum.KsaEncounterSubmission:
                    result = new KsaPostOfficeTransaction();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
            if (result != null)
            {
                // Sender and receiver are wrapped as sourceable values, and TransactionDate is the
                // local clock at creation. MergeTransactions therefore gets fresh dates on the
                // transactions it rebuilds.
                result.SenderId = senderId.ToSourceableString();
                result.ReceiverId = receiverId.ToSourceableString();
                result.DispositionFlag = DispositionFlagEnum.Production.ToSourceableEnum();
                result.TransactionDate = DateTime.Now.ToSourceableNullableDateTime();
            }
            return result;
        }

        public static string GenerateTransactionFileName(
            PostOfficeTransaction transaction, SubTransactionTypeEnum transactionType, 
            int fileIndex = 0, int filesCount = 0)
        {
            // The type-specific pattern receives the sender value, receiver value and year-month
            // date as format arguments 0, 1 and 2.
            var result = string.Format(FileHelper.GetOutputXmlFileNamePattern(transactionType), 
                transaction.SenderId.Value, transaction.ReceiverId.Value, 
                transaction.TransactionDate.Value.ToFormattedString(XmlDataFormat));
            // A split suffix is added only when there are two or more files. For example,
            // fileIndex 2 and filesCount 3 append ". 2 of 3" before the extension, while a
            // filesCount of 0 or 1 leaves the name unchanged.
            if (filesCount > 1)
            {
                result = string.Format("{0}. {1} of {2}", result, fileIndex, filesCount);
            }
            // OBTATIA transactions are written as plain XML; all other types are zipped.
            switch (transactionType)
            {
                case SubTransactionTypeEnum.DohClaimSubmission:
                    result += ".zip";
                    break;
                case SubTransactionTypeEnum.DohPersonRegister:
                    result += ".zip";
                    break;
                case SubTransactionTypeEnum.DohRemittanceAdvice:
                    result += ".zip";
                    break;
                case SubTransactionTypeEnum.DohClaimSubmissionPrirotia:
                    result += ".zip";
                    break;
                case SubTransactionTypeEnum.ObtatiaClaimSubmission:
                    result += ".xml";
                    break;
                case SubTransactionTypeEnum.ObtatiaRemittanceAdvice:
                    result += ".xml";
                    break;
                case SubTransactionTypeEnum.ObtatiaMemberRegister:
                    result += ".xml";
                    break;
                case SubTransactionTypeEnum.KsaEncounterSubmission:
                    result += ".zip";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(transactionType), transactionType, null);
            }
            return result;
        }

        public static void AddRootObject(
            PostOfficeTransaction transaction, RootObject rootObject, 
            SubTransactionTypeEnum transactionType,
            IdTables idTables = null, 
            WorksheetInfo worksheetDiagnoses = null, WorksheetInfo worksheetActivities = null, 
            IVerificationErrorsRepository verificationErrors = null)
        {
            // KSA encounters are appended without any cross-sheet id checks.
            if (transactionType == SubTransactionTypeEnum.KsaEncounterSubmission)
            {
                transaction.RootObjects.Add(rootObject);
                return;
            }

            var tagName = HaadClaimRes.ClaimId;
            // Checks run only when the id tables, activities sheet and error repository are all
            // supplied. The diagnoses sheet may be null, in which case its errors are recorded
            // with a null sheet name.
            if (idTables != null && worksheetActivities != null && verificationErrors != null)
            {
                // The diagnoses check is skipped when the input has no diagnoses table.
                if (idTables.IsDiagnosesPresents)
                {
                    if (!idTables.CheckDiagnoses(rootObject.Id.Value))
                    {
                        verificationErrors.AddKeyPair(worksheetDiagnoses?.OriginalName, tagName, rootObject.Id.Value,
                            worksheetDiagnoses?.OriginalName);
                    }
                }

                if (!idTables.CheckActivities(rootObject.Id.Value))
                {
                    verificationErrors.AddKeyPair(worksheetActivities.OriginalName, tagName, rootObject.Id.Value,
                        worksheetActivities.OriginalName);
                }
            }

            // The root object is appended even when id errors were recorded, so verification
            // problems never block building the transaction.
            transaction.RootObjects.Add(rootObject);
        }

        public static void AddDiagnosis(
            IList<PostOfficeTransaction> transactions, Diagnosis diagnosis,
            SubTransactionTypeEnum transactionType, string claimId, IdTables idTables,
            WorksheetInfo worksheetClaims, WorksheetInfo worksheetActivities,
            IVerificationErrorsRepository verificationErrors)
        {
            // KSA input reports its errors under the encounter id label, and every other type uses
            // the claim id label.
            var tagName = transactionType != SubTransactionTypeEnum.KsaEncounterSubmission
                ? HaadClaimRes.ClaimId
                : KsaEncounterRes.EncounterId;
            if (!idTables.CheckClaims(claimId))
            {
                verificationErrors.AddKeyPair(worksheetClaims.OriginalName, tagName, claimId, 
                    worksheetClaims.OriginalName);
            }
            // KSA encounters are not cross-checked against the activities sheet when a diagnosis
            // is added.
            if (transactionType != SubTransactionTypeEnum.KsaEncounterSubmission 
                && !idTables.CheckActivities(claimId))
            {
                verificationErrors.AddKeyPair(worksheetActivities.OriginalName, tagName, claimId,
                    worksheetActivities.OriginalName);
            }
            // A diagnosis whose claim id matches no transaction is dropped, and only the
            // claims-table error above shows it.
            var claimTransactions = FindTransactions(transactions, claimId);
            foreach (var transaction in claimTransactions)
            {
                transaction?.RootObjects.First().AddDiagnosis(diagnosis);
            }
        }

        public static void AddActivity(
            IList<PostOfficeTransaction> transactions, Activity activity,
            SubTransactionTypeEnum transactionType, string claimId, IdTables idTables,
            WorksheetInfo worksheetClaims, WorksheetInfo worksheetDiagnoses,
            IVerificationErrorsRepository verificationErrors)
        {
            var tagName = transactionType != SubTransactionTypeEnum.KsaEncounterSubmission
                ? HaadClaimRes.ClaimId
                : KsaEncounterRes.EncounterId;
            if (!idTables.CheckClaims(claimId))
            {
                verificationErrors.AddKeyPair(worksheetClaims.OriginalName, tagName, claimId,
                    worksheetClaims.OriginalName);
            }
            // The diagnoses cross-check needs a diagnoses table and is skipped for KSA input.
            if (transactionType != SubTransactionTypeEnum.KsaEncounterSubmission
                && idTables.IsDiagnosesPresents && !idTables.CheckDiagnoses(claimId))
            {
                verificationErrors.AddKeyPair(worksheetDiagnoses.OriginalName, tagName, claimId, 
                    worksheetDiagnoses.OriginalName);
            }
            // Unlike AddDiagnosis, this loop does not guard against null entries in the list.
            var claimTransactions = FindTransactions(transactions, claimId);
            foreach (var transaction in claimTransactions)
            {
                transaction.RootObjects.First().AddActivity(activity);
            }
        }

        public static void AddObservation(
            IList<PostOfficeTransaction> transactions, SubTransactionTypeEnum transactionType,
            Observation observation, string claimId, string activityId, IdTables idTables,
            WorksheetInfo worksheetClaims, WorksheetInfo worksheetDiagnoses, 
            WorksheetInfo worksheetActivities, IVerificationErrorsRepository verificationErrors)
        {
            // This method always uses the claim and activity labels, whatever the transaction
            // type, and checks the diagnoses table without looking at IsDiagnosesPresents.
            if (!idTables.CheckClaims(claimId))
            {
                verificationErrors.AddKeyPair(worksheetClaims.OriginalName, HaadClaimRes.ClaimId,
                    claimId, worksheetClaims.OriginalName);
            }
            if (!idTables.CheckDiagnoses(claimId))
            {
                verificationErrors.AddKeyPair(worksheetDiagnoses.OriginalName, HaadClaimRes.ClaimId,
                    claimId, worksheetDiagnoses.OriginalName);
            }
            // The activity-level pair check runs only when the claim has activities at all. A
            // claim missing from the activities sheet therefore produces one claim-level error,
            // not a second observation-level one.
            if (!idTables.CheckActivities(claimId))
            {
                verificationErrors.AddKeyPair(worksheetActivities.OriginalName, HaadClaimRes.ClaimId,
                    claimId, worksheetActivities.OriginalName);
            }
            else if (!idTables.CheckActivities(claimId, activityId))
            {
                verificationErrors.AddObservationKeyPair(worksheetActivities.OriginalName, HaadActivityRes.ActivityId,
                    claimId, activityId, worksheetActivities.OriginalName);
            }
            var claimTransactions = FindTransactions(transactions, claimId);
            foreach (var transaction in claimTransactions)
            {
                if (transaction == null)
                {
                    continue;
                }
                foreach (var rootObject in transaction.RootObjects)
                {
                    foreach (var activity in FindActivities(rootObject, activityId))
                    {
                        // Only the two DOH claim submission types and the OBTATIA claim submission
                        // attach observations, and any other type leaves activities untouched.
                        switch (transactionType)
                        {
                            case SubTransactionTypeEnum.DohClaimSubmission:
                            case SubTransactionTypeEnum.DohClaimSubmissionPrirotia:
                                // Cast throws if the activity already holds observations of
                                // another class. An observation whose code is already present on
                                // the activity is skipped, so repeated spreadsheet rows do not
                                // duplicate it.
                                var dohObservations = activity.Observations.Cast<DohObservation>().ToList();
                                if (observation is DohObservation dohObservation && dohObservations.All(x =>
                                        x.Code.Value != dohObservation.Code.Value))
                                {
                                    activity.AddObservation(dohObservation);
                                }
                                break;
                            case SubTransactionTypeEnum.ObtatiaClaimSubmission:
                                var obtatiaObservations = activity.Observations.Cast<ObtatiaObservation>().ToList();
                                if (observation is ObtatiaObservation obtatiaObservation && obtatiaObservations.All(x =>
                                        x.Code.Value != obtatiaObservation.Code.Value))
                                {
                                    activity.AddObservation(obtatiaObservation);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits one cell that may list several observation codes into separate observations
        /// sharing type, value and value type. For example, code "A1, B2;A1" yields A1 and B2, each
        /// keeping the cell's source. A null or empty code returns a single observation carrying
        /// the original code.
        /// </summary>
        public static List<DohObservation> ParseMultipleDohObservation(
            Sourceable<string, DohObservationTypeEnum> type,
            Sourceable<string, string> code, Sourceable<string, string> value,
            Sourceable<string, string> valueType)
        {
            var result = new List<DohObservation>();
            if (code.Value.IsNullOrEmpty())
            {
                result.Add(new DohObservation
                {
                    Type = type,
                    Code = code,
                    Value = value,
                    ValueType = valueType
                });
                return result;
            }
            // A period also separates codes, so "1.5" becomes the codes 1 and 5.
            // RemoveEmptyEntries drops only zero-length parts: "A, ,B" still yields a whitespace
            // part that trims to an empty code and is added once.
            foreach (var item in code.Value.Split(new [] { ',', '.', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var optimizedItem = item.Trim();
                if (result.All(x => x.Code.Value != optimizedItem))
                {
                    result.Add(new DohObservation
                    {
                        Type = type,
                        Code = new Sourceable<string, string>(code.Source, optimizedItem),
                        Value = value,
                        ValueType = valueType
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// Same splitting, trimming and de-duplication as the DOH parser, applied to OBTATIA
        /// observation types.
        /// </summary>
        public static List<ObtatiaObservation> ParseMultipleObtatiaObservation(
            Sourceable<string, ObtatiaObservationTypeEnum> type,
            Sourceable<string, string> code, Sourceable<string, string> value,
            Sourceable<string, string> valueType)
        {
            var result = new List<ObtatiaObservation>();
            if (code.Value.IsNullOrEmpty())
            {
                result.Add(new ObtatiaObservation
                {
                    Type = type,
                    Code = code,
                    Value = value,
                    ValueType = valueType
                });
                return result;
            }
            foreach (var item in code.Value.Split(new [] { ',', '.', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var optimizedItem = item.Trim();
                if (result.All(x => x.Code.Value != optimizedItem))
                {
                    result.Add(new ObtatiaObservation
                    {
                        Type = type,
                        Code = new Sourceable<string, string>(code.Source, optimizedItem),
                        Value = value,
                        ValueType = valueType
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// Transactions are grouped by the pair of SenderId and ReceiverId using their equality,
        /// and each group is rebuilt as new transactions of the requested type. Only the first root
        /// object of each source transaction is carried over.
        /// </summary>
        public static ITransactionsRepository MergeTransactions(
            SubTransactionTypeEnum transactionType, IList<PostOfficeTransaction> transactions)
        {
            var result = new TransactionsRepository();
            var mergedTransactions = transactions
                .GroupBy(x => new { x.SenderId, x.ReceiverId })
                .Select(x => x.ToList())
                .ToList();
            foreach (var transactionSlide in mergedTransactions)
            {
                var senderId = transactionSlide.First().SenderId.Value;
                var receiverId = transactionSlide.First().ReceiverId.Value;
                var newTransaction = CreateNewTransaction(transactionType, senderId, receiverId);
                foreach (var transaction in transactionSlide)
                {
                    // Member register transactions are passed through unchanged, one per source,
                    // instead of being combined.
                    if (transactionType == SubTransactionTypeEnum.ObtatiaMemberRegister)
                    {
                        result.AddTransaction(transaction, transactionType);
                        continue;
                    }
                    var rootObject = transaction.RootObjects.First();
                    if (newTransaction == null)
                    {
                        continue;
                    }
                    newTransaction.AddRootObject(rootObject);
                    // HeaderRecordCount is refreshed after every add so that it matches the root
                    // objects in the batch being filled.
                    newTransaction.HeaderRecordCount = newTransaction.RootObjects.Count.ToSourceableNullableInt();
                    // Once RecordCount reaches the configured maximum, the batch is stored and a
                    // fresh transaction with the same sender and receiver continues the group.
                    if (newTransaction.RecordCount == Settings.Default.MaxTransactionRecordsCount)
                    {
                        result.AddTransaction(newTransaction, transactionType);
                        newTransaction = CreateNewTransaction(transactionType, senderId, receiverId);
                    }
                }
                // Stores the last, possibly partial, batch of each group.
                if (transactionType != SubTransactionTypeEnum.ObtatiaMemberRegister)
                {
                    result.AddTransaction(newTransaction, transactionType);
                }
            }
            return result;
        }

        /// <summary>
        /// Validity is decided by whether the MailAddress constructor accepts the string. Any
        /// exception, including one for null or empty input, gives false.
        /// </summary>
        public static bool CheckEmailAddress(string email)
        {
            try
            {
                // The discarded instance exists only to run the constructor's parsing, and
                // removing it would make every address pass.
                var _ = new MailAddress(email); // DO NOT REMOVE
                return true;
            }
            catch
            {
                return false;
            }
            
        }

        /// <summary>
        /// Fills in missing or smaller amounts on a claim from its activities and never lowers an
        /// existing value.
        /// </summary>
        public static void CsCalculations(RootObject rootObject)
        {
            foreach (var activity in rootObject.Activities)
            {
                // The observation is found by comparing the optimised code name with
                // DRUGPATIENTSHARE, and it is used only for drug-code activities that have no
                // patient share yet.
                var observation = activity.Observations.FirstOrDefault(x => 
                    x.Code.Value.ToOptimizedName() == "DRUGPATIENTSHARE");
                if (!activity.PatientShare.Value.HasValue && activity.Type.Value == ActivityTypeEnum.DrugCode &&
                    observation != null && observation.Value.Value != null)
                {
                    activity.PatientShare = observation.Value.Value.ToSourceableNullableDecimal();
                }
                // Missing net or patient share counts as zero when deriving gross.
                decimal patientShare = 0;
                decimal net = 0;
                if (activity.PatientShare.Value.HasValue)
                {
                    patientShare = activity.PatientShare.Value.Value;
                }
                if (activity.Net.Value.HasValue)
                {
                    net = activity.Net.Value.Value;
                }
                var gross = patientShare + net;
                // Gross is raised only when missing or below net plus patient share. For example,
                // net 80 and share 20 turn a gross of 90 into 100, while a gross of 120 stays, and
                // a sum of 0 leaves gross as it was.
                if (gross != 0 &&
                    ((!activity.Gross.Value.HasValue || activity.Gross.Value.Value < gross)))
                {
                    activity.Gross = new Sourceable<string, decimal?>(activity.Gross.Source, gross);
                }
            }
            // Sum over nullable decimals skips nulls and yields 0 when every value is null.
            var totalNet = rootObject.Activities.Sum(x => x.Net.Value);
            var totalPatientShare = rootObject.Activities.Sum(x => x.PatientShare.Value);
            var totalGross = rootObject.Activities.Sum(x => x.Gross.Value);
            // Each claim-level total is replaced only when it is missing or below the activity
            // sum. For example, a claim net of 50 with activity nets summing to 70 becomes 70.
            if (!(rootObject.Net.Value.HasValue && rootObject.Net.Value.Value >= totalNet))
            {
                rootObject.Net = totalNet.ToSourceableNullableDecimal();
            }
            if (!(rootObject.PatientShare.Value.HasValue && rootObject.PatientShare.Value.Value >= totalPatientShare))
            {
                rootObject.PatientShare = totalPatientShare.ToSourceableNullableDecimal();
            }
            if (!(rootObject.Gross.Value.HasValue && rootObject.Gross.Value.Value >= totalGross))
            {
                rootObject.Gross = totalGross.ToSourceableNullableDecimal();
            }
        }

        public static void DohCsNormalizeVat(DohRootObject rootObject)
        {
            // Encounters that start before the cutoff date in the code carry no VAT, so VAT
            // amounts and percentages are cleared on the claim and every activity. The first
            // encounter must exist, or First throws, and an encounter without a start date falls
            // through to the calculation below.
            if (rootObject.Encounters.First().Start.Value.HasValue &&
                rootObject.Encounters.First().Start.Value.Value < new DateTime(2018, 1, 1))
            {
                rootObject.Vat = default(Sourceable<string, decimal?>);
                foreach (var activity in rootObject.Activities)
                {
                    activity.Vat = default(Sourceable<string, decimal?>);
                    activity.VatPercent = default(Sourceable<string, decimal?>);
                }

                return;
            }
            foreach (var activity in rootObject.Activities)
            {
                // Activities lacking net or VAT percent keep whatever VAT they already had.
                if (activity.Net.Value.HasValue && activity.VatPercent.Value.HasValue)
                {
                    // VAT is net times percent over 100, rounded to two places with
                    // decimal.Round's default banker's rounding. For example, net 105.5 at 5
                    // percent gives 5.275, which rounds to 5.28.
                    activity.Vat = new Sourceable<string, decimal?>(null, decimal.Round(
                        activity.Net.Value.Value * activity.VatPercent.Value.Value / 100, 2));
                }
            }
            // Claim VAT is the sum of activity VAT values, ignoring nulls, with a null source
            // because the amount is computed, not read from a sheet.
            rootObject.Vat = new Sourceable<string, decimal?>(null, rootObject.Activities.Select(s => s.Vat.Value).Sum());
        }
    }
}
