/*
 * Checks parsed transactions against the organization licenses held by LicenseService, and throws
 * SubmissionException with a formatted message at the first rule a transaction breaks. A master
 * license or a trial license skips all checks. Person.Register transactions take a separate path
 * that can clear IsEnableUploadButton instead of throwing, while Claim.Submission and
 * Remittance.Advice add checks on the IDs inside the transaction and on who may send to whom. The
 * only state kept between calls is IsEnableUploadButton, which Validate resets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Shafafiya.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Transactions;
using Galvelin.Submission.Exceptions;
using Galvelin.Submission.Services.Interfaces;

namespace Galvelin.Submission.Services
{
    public class LicenseValidationService : ILicenseValidationService
    {
        public ILicenseService LicenseService { get; }

        private const string MasterLicenseName = "ALLMIGHTY";

        private const string SenderIsNotLicensed = "Your Excel file has Sender ID = '{0}' that is not licensed for this copy of Galvelin Submission.";
        private const string ProviderIsNotLicensed = "Your Excel file has Provider ID = '{0}' that is not licensed for this copy of Galvelin Submission.";
        private const string EncounterIsNotLicensed = "Your Excel file has Facility ID = '{0}' that is not licensed for this copy of Galvelin Submission.";
        private const string PayerIsNotLicensed = "Your Excel file has Payer ID = '{0}' that is not licensed for this copy of Galvelin Submission.";
        private const string PayerMaySendOnlyToHaad = "The payer may send Claim.Submission transaction only to DoH (HAAD). Your Excel file has Receiver ID = '{0}'.";
        private const string OnlyPayerMaySendRa = "Only payer may send Remittance.Advice transaction. Your Excel file has Sender ID = '{0}'.";
        private const string PR_ReceiverId_Error = "Person.Register transaction may be sent to DoH (HAAD) only. Your transaction has Header.ReceiverID = '{0}'.";

        /// <summary>
        /// Starts true and is reset to true by each Validate call. Only the Person.Register path,
        /// for a payer sender under a TPA license, sets it false.
        /// </summary>
        public bool IsEnableUploadButton { get; private set; } = true;
        public LicenseValidationService(ILicenseService licenseService)
        {
            LicenseService = licenseService;
        }

        public void Validate(IList<PostOfficeTransaction> transactions)
        {
            IsEnableUploadButton = true;
            foreach (PostOfficeTransaction transaction in transactions)
            {
                // Both checks return on the first transaction, so with a master or trial license
                // no transaction is checked at all. With an empty list nothing runs either.
                if (CheckMasterLicense())
                {
                    return;
                }

                if (LicenseService.IsTrial)
                {
                    return;
                }

                if (transaction.TransactionType.Value == TransactionTypeEnum.PersonRegister)
                {
                    var isPayer = transaction.SenderId.Value.IsShafafiyaPayerLicense();
                    var isDohFacility = CheckLicense((string)transaction.SenderId.Value);
                    var isTpa = IsTpaLicense();

                    // A payer-format sender under an organization that holds a TPA license does
                    // not throw when unlicensed; an unlicensed sender only disables uploading.
                    // Every other sender must be licensed outright.
                    if (isPayer && isTpa)
                    {
                        if (!isDohFacility)
                        {
                            IsEnableUploadButton = false;
                        }
                    }
                    else
                    {
                        CheckLicense((string)transaction.SenderId.Value, string.Format(SenderIsNotLicensed, transaction.SenderId.Value));
                    }

                    // Runs on both branches, so the receiver rule applies even after the upload
                    // button was disabled.
                    CheckPersonRegisterTransaction(transaction);
                }
                else
                {
                    // Every transaction that is not Person.Register needs a licensed sender first.
                    // Types other than the two below pass once this check succeeds.
                    CheckLicense((string)transaction.SenderId.Value, string.Format(SenderIsNotLicensed, transaction.SenderId.Value));

                    switch (transaction.TransactionType.Value)
                    {
                        case TransactionTypeEnum.ClaimSubmission:
                            CheckClaimSubmissionTransaction(transaction);
                            break;
                        case TransactionTypeEnum.RemittanceAdvice:
                            CheckRemittanceAdviceTransaction(transaction);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The checks are cumulative: a facility-format sender must also have every provider and
        /// encounter facility licensed, a payer-format sender must have every payer ID licensed,
        /// and any payer or TPA sender may address only the receiver HAAD.
        /// </summary>
        private void CheckClaimSubmissionTransaction(PostOfficeTransaction transaction)
        {
            if (((string)transaction.SenderId.Value).IsDohFacilityLicense())
            {
                CheckProviderId(transaction, ProviderIsNotLicensed);
                CheckEncounters(transaction, EncounterIsNotLicensed);
            }

            if (((string)transaction.SenderId.Value).IsShafafiyaPayerLicense())
            {
                CheckPayerId(transaction, PayerIsNotLicensed);
            }

            if (!IsPayer(transaction.SenderId.Value))
            {
                return;
            }

            if (transaction.ReceiverId.Value != "HAAD")
            {
                throw new SubmissionException(string.Format(PayerMaySendOnlyToHaad, (object)transaction.ReceiverId));
            }
        }

        /// <summary>
        /// Senders that are neither payer nor TPA format are rejected for remittance advice.
        /// </summary>
        private void CheckRemittanceAdviceTransaction(PostOfficeTransaction transaction)
        {
            if (!IsPayer(transaction.SenderId.Value))
            {
                throw new SubmissionException(string.Format(OnlyPayerMaySendRa, (object)transaction.SenderId));
            }
        }

        private void CheckPersonRegisterTransaction(PostOfficeTransaction transaction)
        {
            if (transaction.ReceiverId.Value != "HAAD")
            {
                throw new SubmissionException(string.Format(PR_ReceiverId_Error, (object)transaction.ReceiverId.Value));
            }
        }

        private bool IsTpaLicense()
        {
            return LicenseService.OrganizationLicenses.Any(x => x.IsShafafiyaTpaLicense());
        }

        private bool IsInsuranceCompanyLicense()
        {
            return LicenseService.OrganizationLicenses.Any(x => x.IsShafafiyaPayerLicense());
        }

        private bool CheckMasterLicense()
        {
            return !LicenseService.OrganizationLicenses.IsNullOrEmpty() && LicenseService.OrganizationLicenses.Contains(MasterLicenseName);
        }

        /// <summary>
        /// This throwing overload is used for hard rules. It returns true on success so it can sit
        /// inside LINQ All, while the overload below reports the same test as a bool.
        /// </summary>
        private bool CheckLicense(string license, string errorMessage)
        {
            if (LicenseService.OrganizationLicenses.IsNullOrEmpty() || !LicenseService.OrganizationLicenses.Contains(license))
            {
                throw new SubmissionException(errorMessage);
            }

            return true;
        }

        private bool CheckLicense(string license)
        {
            if (LicenseService.OrganizationLicenses.IsNullOrEmpty() || !LicenseService.OrganizationLicenses.Contains(license))
            {
                return false;
            }

            return true;
        }

        private void CheckPayerId(PostOfficeTransaction transaction, string errorMessage)
        {
            // The inner CheckLicense throws on the first unlicensed ID, so the message names that
            // ID. If root objects carry payer IDs A1 (licensed) and B2 (not), the exception reads
            // Payer ID = 'B2'.
            var result = transaction.RootObjects.All(rootObject => CheckLicense((string)rootObject.PayerId, string.Format(errorMessage, rootObject.PayerId)));
            if (!result)
            {
                throw new SubmissionException(errorMessage);
            }
        }

        private void CheckProviderId(PostOfficeTransaction transaction, string errorMessage)
        {
            var result = transaction.RootObjects.All(rootObject => CheckLicense((string)rootObject.ProviderId, string.Format(errorMessage, rootObject.ProviderId)));
            if (!result)
            {
                throw new SubmissionException(errorMessage);
            }
        }

        private void CheckEncounters(PostOfficeTransaction transaction, string errorMessage)
        {
            // Only root objects that have encounters are inspected, and every facility ID on their
            // encounters must be licensed. A transaction with no encounters passes.
            var result = transaction.RootObjects.Where(rootObject => rootObject.HasEncounter()).All(rootObject => rootObject.Encounters.All(encounter => CheckLicense((string)encounter.FacilityId, string.Format(errorMessage, encounter.FacilityId))));
            if (!result)
            {
                throw new SubmissionException(errorMessage);
            }
        }

        /// <summary>
        /// Payer here covers both the payer and the TPA license formats.
        /// </summary>
        private static bool IsPayer(string license)
        {
            return license.IsShafafiyaPayerLicense() || license.IsShafafiyaTpaLicense();
        }
    }
}
