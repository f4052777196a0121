/*
 * Checks claims read from an Excel upload against their stored versions and returns the problems
 * as a list of error messages tagged with one fixed file name. For each incoming claim it requires
 * a stored match by Id and the failed-validation status. It also requires equal activity counts
 * and each activity present in storage, with claimed and dispensed quantity, code and ordering
 * clinician equal. Principal and secondary diagnosis counts must match as well. Checks collect
 * errors rather than stopping at the first one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect;
using Galvelin.Submission.PRIROTIA.Entities;
using Galvelin.Submission.PRIROTIA.Services.Contracts;
using Humanizer;

namespace Galvelin.Submission.PRIROTIA.Services
{
    public class ClaimsValidationService : IClaimValidationService
    {
        /// <summary>
        /// Message templates filled by string.Format with claim ids, compared values or Humanizer
        /// quantity phrases.
        /// </summary>
        private const string CLAIM_NOT_FOUND = "Claim.ID = '{0}' is not found the database.";
        private const string CLAIM_STATUS_NOT_FAILED = "Claim.ID = '{0}' has status '{1}' in the database. Claim must be in status '{2}' to allow import.";
        private const string ACTIVITIES_COUNT_NOT_MATCH = "Claim.ID = '{0}' has {1} in the database and {2} in the Excel file. Number of activities must match.";
        private const string ACTIVITY_NOT_FOUND = "Claim.ID = '{0}' does not have activity with Activity.ID = '{1}'.";
        private const string QUANTITIES_NOT_EQUAL = "Claimed Quantity {0} is not equal to Dispensed Quantity {1} for Claim.ID = '{2}'.";
        private const string CODES_NOT_EQUAL = "Claimed Code '{0}' is not equal to Dispensed Code '{1}' for Claim.ID = '{2}'.";
        private const string CLINICIANS_NOT_EQUAL = "Claimed Ordering Clinician '{0}' is not equal to Dispensed Ordering Clinician '{1}' for Claim.ID = '{2}'.";
        private const string DIAGNOSES_COUNT_NOT_MATCH = "Claim.ID = '{0}' has {1} and {2} in the database. This claim has {3} and {4} in the Excel file. Number of diagnoses must match.";
        private const string CLAIMS_VALIDATION_FILE = "ClaimsValidation.zip";

        public IList<UploadValidationErrorMessage> ValidateClaims(IList<Claim> claims, IList<Claim> databaseClaims)
        {
            var errors = new List<UploadValidationErrorMessage>();
            // A null claims list yields no errors; a null databaseClaims list makes every claim
            // report as not found.
            if (claims == null)
            {
                return errors;
            }

            foreach (var claim in claims)
            {
                var claimFromDb = databaseClaims?.FirstOrDefault(x => x.Id == claim.Id);
                if (claimFromDb == null)
                {
                    AddError(errors, string.Format(CLAIM_NOT_FOUND, claim.Id));
                    // Without a stored claim none of the later checks can run, so the claim is
                    // skipped after one error.
                    continue;
                }

                // A wrong status is reported but checking continues, so one claim can produce
                // several errors.
                if (claimFromDb.Status != StatusEnum.ContainsFailedValidation)
                {
                    AddError(errors, string.Format(CLAIM_STATUS_NOT_FAILED, claim.Id, claimFromDb.Status.Humanize(), StatusEnum.ContainsFailedValidation.Humanize()));
                }

                if (claim.Activities.Count != claimFromDb.Activities.Count)
                {
                    // ToQuantity builds phrases such as "3 activities" or "1 activity", so the
                    // message reads naturally for any count.
                    AddError(errors, string.Format(ACTIVITIES_COUNT_NOT_MATCH, claim.Id, "activity".ToQuantity(claimFromDb.Activities.Count), "activity".ToQuantity(claim.Activities.Count)));
                }

                foreach (var activity in claim.Activities)
                {
                    // Only presence is checked against the stored activity; the equality checks
                    // below compare two fields of the incoming activity with each other.
                    if (claimFromDb.Activities.FirstOrDefault(x => x.Id == activity.Id) == null)
                    {
                        AddError(errors, string.Format(ACTIVITY_NOT_FOUND, claim.Id, activity.Id));
                        continue;
                    }

                    if (activity.Quantity != activity.DispensedQuantity)
                    {
                        AddError(errors, string.Format(QUANTITIES_NOT_EQUAL, activity.Quantity.ToFormattedString(4), activity.DispensedQuantity.ToFormattedString(4), claim.Id));
                    }

                    if (activity.Code != activity.DispensedCode)
                    {
                        AddError(errors, string.Format(CODES_NOT_EQUAL, activity.Code, activity.DispensedCode, claim.Id));
                    }

                    if (activity.OrderingClinician != activity.DispensedOrderingClinician)
                    {
                        AddError(errors, string.Format(CLINICIANS_NOT_EQUAL, activity.OrderingClinician, activity.DispensedOrderingClinician, claim.Id));
                    }
                }

                // Only types exactly "Principal" or "Secondary" are counted, so diagnoses of any
                // other type never cause a mismatch.
                var principalDiagnosesCountInExcel = claim.Diagnoses.Count(x => x.Type == "Principal");
                var secondaryDiagnosesCountInExcel = claim.Diagnoses.Count(x => x.Type == "Secondary");
                var principalDiagnosesCountInDb = claimFromDb.Diagnoses.Count(x => x.Type == "Principal");
                var secondaryDiagnosesCountInDb = claimFromDb.Diagnoses.Count(x => x.Type == "Secondary");

                // For example, 1 principal and 2 secondary in Excel against 1 principal and 1
                // secondary stored fails on the secondary count.
                if (principalDiagnosesCountInExcel != principalDiagnosesCountInDb || secondaryDiagnosesCountInExcel != secondaryDiagnosesCountInDb)
                {
                    // Stored counts come first and Excel counts second, giving phrases such as "2
                    // secondary diagnoses".
                    AddError(errors, string.Format(DIAGNOSES_COUNT_NOT_MATCH, 
                        claim.Id, 
                        "principal diagnosis".ToQuantity(principalDiagnosesCountInDb), 
                        "secondary diagnosis".ToQuantity(secondaryDiagnosesCountInDb),
                        "principal diagnosis".ToQuantity(principalDiagnosesCountInExcel),
                        "secondary diagnosis".ToQuantity(secondaryDiagnosesCountInExcel)));
                }
            }

            return errors;
        }

        /// <summary>
        /// Every error carries the same file name and an ErrorType of "Error", made by lower-casing
        /// the enum name and then title-casing it.
        /// </summary>
        private void AddError(IList<UploadValidationErrorMessage> errors, string message)
        {
            errors.Add(new UploadValidationErrorMessage
            {
                FileName = CLAIMS_VALIDATION_FILE,
                ErrorType = ErrorTypeEnum.Error.ToString().Transform(To.LowerCase, To.TitleCase),
                ErrorDescription = message
            });
        }
    }
}
