/*
 * Collects extra observations for claims built from spreadsheet rows and attaches them to claim
 * activities. Text and file observations are created per submission type: both DoH variants share
 * one observation type and OBTATIA uses another, while unhandled types yield null and nothing is
 * added. Claim-level values and attachments are queued in a private list keyed by claim id.
 * GetObservation later moves matching entries onto the first or last activity of a built claim, so
 * queuing must happen before that call. Activity-level columns are added directly to the given
 * activity instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Galvelin.Common.Primitives;
using Galvelin.Common.Templates;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect;
using Galvelin.Connect.Obtatia;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Services.Interfaces;

namespace Galvelin.Submission.Services.Transactions
{

    #region Observation

    public class ObservationManager : IObservationManager
    {
        #region fields
        /// <summary>
        /// Pending observations waiting for their claim. Entries are removed only when
        /// GetObservation places them, so unmatched ones persist across calls on this instance.
        /// </summary>
        private readonly IList<CustomObservation> _customObservations = new List<CustomObservation>();
        #endregion


        #region Methods

        /// <summary>
        /// Returns null for an empty value or an unhandled transaction type; AddCustom and
        /// CustomObservationAddToActivity skip a null result.
        /// </summary>
        private Observation CreateTextObservation(string code, string val, SubTransactionTypeEnum transactionType)
        {
            if (val.IsNullOrEmpty())
                return null;

            Observation observation;

            // Both DoH submission variants build the same observation type, and only OBTATIA uses its
            // own type.
            switch (transactionType)
            {
                case SubTransactionTypeEnum.DohClaimSubmission:
                    observation = new DohObservation { Type = DohObservationTypeEnum.TextObservation.ToSourceableEnum() };
                    break;
                case SubTransactionTypeEnum.DohClaimSubmissionPrirotia:
                    observation = new DohObservation { Type = DohObservationTypeEnum.TextObservation.ToSourceableEnum() };
                    break;
                case SubTransactionTypeEnum.ObtatiaClaimSubmission:
                    observation = new ObtatiaObservation { Type = ObtatiaObservationTypeEnum.TextObservation.ToSourceableEnum() };
                    break;
                default:
                    return null;
            }

            observation.Code = code.ToSourceableString();
            observation.Value = val.ToSourceableString();
            // ValueType is also filled with the code, so Code and ValueType carry the same text.
            observation.ValueType = code.ToSourceableString();

            return observation;
        }

        /// <summary>
        /// Uses the same type selection as text observations, except that OBTATIA gets its
        /// attachment type rather than PDF. The file extension becomes Code, the Base64 content
        /// becomes Value and the file name becomes ValueType.
        /// </summary>
        public Observation CreateFileObservation(string fileExtension, string fileData, string fileName, SubTransactionTypeEnum transactionType)
        {
            if (fileData.IsNullOrEmpty())
                return null;

            Observation observation;

            switch (transactionType)
            {
                case SubTransactionTypeEnum.DohClaimSubmission:
                    observation = new DohObservation { Type = DohObservationTypeEnum.PdfObservation.ToSourceableEnum() };
                    break;
                case SubTransactionTypeEnum.DohClaimSubmissionPrirotia:
                    observation = new DohObservation { Type = DohObservationTypeEnum.PdfObservation.ToSourceableEnum() };
                    break;
                case SubTransactionTypeEnum.ObtatiaClaimSubmission:
                    observation = new ObtatiaObservation { Type = ObtatiaObservationTypeEnum.AttachmentObservation.ToSourceableEnum() };
                    break;
                default:
                    return null;
            }

            observation.Code = fileExtension.ToSourceableString();
            observation.Value = fileData.ToSourceableString();
            observation.ValueType = fileName.ToSourceableString();

            return observation;
        }

        /// <summary>
        /// Adds the observation immediately rather than queuing it; a null activity or an empty
        /// value does nothing.
        /// </summary>
        public void CustomObservationAddToActivity(Activity activity, string code, string val, SubTransactionTypeEnum transactionType)
        {
            if (activity == null || val.IsNullOrEmpty())
                return;

            var obs = CreateTextObservation(code, val, transactionType);
            if (obs != null)
                activity.AddObservation(obs);
        }

        /// <summary>
        /// The observation stays queued until GetObservation runs, and it goes to the claim's first
        /// activity unless toLastActivity is set.
        /// </summary>
        public void AddCustom(string claimId, string val, string code, SubTransactionTypeEnum transactionType, bool toLastActivity = false)
        {
            if (val.IsNullOrEmpty())
                return;

            var observation = CreateTextObservation(code, val, transactionType);
            if (observation == null)
                return;
            
            var co = new CustomObservation { ClaimId = claimId, ToLastActivity = toLastActivity, Observation = observation};
            _customObservations.Add(co);
        }

        public void AddAttachment(string claimId, string worksheet, string column, string file, string excelFileName, string parentDir, SubTransactionTypeEnum transactionType, IValidationErrorsRepository errors)
        {
            if (file.IsNullOrEmpty())
                return;

            // A copy is passed by ref so the helper may rewrite it for the extension check and the
            // error messages, while the original file string is still used to locate the file
            // under parentDir.
            var file1 = file;
            string ext;
            if (!FileHelper.GetFilenameParts(ref file1, out ext))
            {
                // Each validation failure records an error against the claim, worksheet and
                // column, then skips the attachment rather than throwing.
                errors.AddClaimAttachment501(excelFileName, claimId, file1, worksheet, column);
                return;
            }
            if (!FileHelper.CheckAttachmentFileExtension(ext))
            {
                errors.AddClaimAttachmentExt504(excelFileName, claimId, file1, ext, worksheet, column);
                return;
            }

            var fileName = FileHelper.FindAttachmentFilePath(file, parentDir);
            if (fileName.IsNullOrEmpty())
            {
                errors.AddClaimAttachment501(excelFileName, claimId, file1, worksheet, column);
                return;
            }

            // The whole file is read into memory and encoded as Base64 text, which grows it by
            // about a third; for example, a 3000-byte file becomes 4000 characters.
            var fileData = System.Convert.ToBase64String(File.ReadAllBytes(fileName));
            var observation = CreateFileObservation(ext, fileData, file1, transactionType);
            if (observation == null)
                return;

            // Attachments are always queued for the claim's last activity.
            var co = new CustomObservation { ClaimId = claimId, ToLastActivity = true, Observation = observation};
            _customObservations.Add(co);
        }

        /// <summary>
        /// Only entries whose ClaimId equals the root's Id value are placed. Entries for other
        /// claims, or for a claim with no activities, stay queued for a later call.
        /// </summary>
        public void GetObservation(RootObject rootObject)
        {
            for (var i = 0; i < _customObservations.Count; i++ )
            {
                var obj = _customObservations[i];

                if (rootObject.Id.Value != obj.ClaimId) 
                    continue;

                var activity = obj.ToLastActivity ? rootObject.Activities.LastOrDefault() : rootObject.Activities.FirstOrDefault();
                if (activity == null)
                    continue;
                
                activity.AddObservation(obj.Observation);

                // Removing an entry shifts the later items down by one, so the index is stepped
                // back to avoid skipping the next entry.
                _customObservations.Remove(obj);
                i--;
            }
        }

        /// <summary>
        /// Reads each custom column returned for the prefix on the given row and queues a
        /// claim-level text observation for every non-empty cell.
        /// </summary>
        public void ParseClaimCustomObservations(IExcelFileManager fileInfo, WorksheetInfo worksheet, int row, string claimId, SubTransactionTypeEnum transactionType)
        {
            string customPrefix = "Observation";
            var columns = fileInfo.GetCustomColumns(worksheet, customPrefix);
            if (columns.IsNullOrEmpty())
                return;

            foreach (ColumnInfo c in columns)
            {
                // The text after the last "Observation" becomes the code: "Observation LOINC"
                // splits to [" LOINC"] and trims to "LOINC". A column named exactly "Observation"
                // yields no tokens and is skipped.
                string[] tokens = c.Name.Split(new[] { customPrefix }, System.StringSplitOptions.RemoveEmptyEntries);

                if (tokens.IsNullOrEmpty())
                    continue;

                string code = tokens.Last().Trim();

                var val = fileInfo.GetStringCell(worksheet, row, c.Name, 0);
                if (!val.Value.IsNullOrEmpty())
                {
                    // The value is prefixed with a note that it applies to the whole claim, and it
                    // goes to the first activity because toLastActivity is left false.
                    AddCustom(
                                claimId,
                                $"This value is related to the entire claim: {val}",
                                code,
                                transactionType);
                }
            }
        }

        /// <summary>
        /// Parses the columns the same way as the claim version, but each observation is added
        /// straight onto the given activity instead of being queued.
        /// </summary>
        public void ParseActivityCustomObservations(Activity activity, IExcelFileManager fileInfo, WorksheetInfo worksheet, int row, string claimId, SubTransactionTypeEnum transactionType)
        {
            string customPrefix = "Observation";
            var columns = fileInfo.GetCustomColumns(worksheet, customPrefix);
            if (columns.IsNullOrEmpty())
                return;

            foreach (ColumnInfo c in columns)
            {
                string[] tokens = c.Name.Split(new[] { customPrefix }, System.StringSplitOptions.RemoveEmptyEntries);

                if (tokens.IsNullOrEmpty())
                    continue;

                string code = tokens.Last().Trim();

                var val = fileInfo.GetStringCell(worksheet, row, c.Name, 0);
                if (!val.Value.IsNullOrEmpty())
                {
                    var observation = CreateTextObservation(code, (string)val, transactionType);
                    activity.AddObservation(observation);
                }
            }
        }
        #endregion
    }
    #endregion
}
