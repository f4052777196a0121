/*
 * Serves a fixed catalogue of transaction types for combo boxes, each entry tagged with the
 * regulator (organization type) it belongs to. The Get methods return new lists filtered from that
 * catalogue, and the DOH and OBTATIA lists also depend on whether the license is PRIROTIA. Every
 * list keeps catalogue order, so the blank entry tagged None comes first. Converter translates an
 * already chosen type when the target regulator changes, so a selection can carry over to the new
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Services.Interfaces;

namespace Galvelin.Submission.Repositories
{
    public static class TransactionTypeItemsRepository
    {
        /// <summary>
        /// The first entry is the only one tagged None. Every list built with the None filter
        /// starts with it as the blank choice, so keep it first and unique.
        /// </summary>
        private static readonly List<ComboBoxTransactionTypeItem> Items = new List<ComboBoxTransactionTypeItem>
            {
                new ComboBoxTransactionTypeItem(string.Empty, SubTransactionTypeEnum.None, OrganizationType.None),

                new ComboBoxTransactionTypeItem(SubTransactionTypeEnum.DohClaimSubmission, OrganizationType.Doh),
                new ComboBoxTransactionTypeItem(SubTransactionTypeEnum.DohRemittanceAdvice, OrganizationType.Doh),
                new ComboBoxTransactionTypeItem(SubTransactionTypeEnum.DohPersonRegister, OrganizationType.Doh),
                new ComboBoxTransactionTypeItem(SubTransactionTypeEnum.DohClaimSubmissionPrirotia, OrganizationType.DohPrirotia),

                new ComboBoxTransactionTypeItem(SubTransactionTypeEnum.ObtatiaClaimSubmission, OrganizationType.Obtatia),
                new ComboBoxTransactionTypeItem(SubTransactionTypeEnum.ObtatiaRemittanceAdvice, OrganizationType.Obtatia),
                new ComboBoxTransactionTypeItem(SubTransactionTypeEnum.ObtatiaMemberRegister, OrganizationType.Obtatia),

                new ComboBoxTransactionTypeItem(SubTransactionTypeEnum.KsaEncounterSubmission, OrganizationType.Ksa),
            };

        public static ComboBoxTransactionTypeItem GetItem(SubTransactionTypeEnum subTransactionType)
        {
            // First returns the earliest match and throws InvalidOperationException for a type
            // with no entry in the catalogue.
            return Items.First(x => x.Type == subTransactionType);
        }

        /// <summary>
        /// The result holds just the single blank entry.
        /// </summary>
        public static List<ComboBoxTransactionTypeItem> GetEmptyItems()
        {
            return Items.Where(x => x.OrganizationType == OrganizationType.None).ToList();
        }

        /// <summary>
        /// A PRIROTIA license swaps the regular DOH types for the PRIROTIA claim submission only.
        /// </summary>
        public static List<ComboBoxTransactionTypeItem> GetDohItems(ILicenseService licenseService)
        {
            // Under a PRIROTIA license this gives the blank entry plus DohClaimSubmissionPrirotia.
            // Otherwise it gives the blank entry plus the three DOH types, in that order.
            return licenseService.IsPrirotia
                ? Items.Where(x => x.OrganizationType == OrganizationType.DohPrirotia || x.OrganizationType == OrganizationType.None).ToList()
                : Items.Where(x => x.OrganizationType == OrganizationType.Doh || x.OrganizationType == OrganizationType.None).ToList();
        }

        /// <summary>
        /// Under a PRIROTIA license no OBTATIA types are offered, leaving just the blank entry.
        /// </summary>
        public static List<ComboBoxTransactionTypeItem> GetObtatiaItems(ILicenseService licenseService)
        {
            // Without a PRIROTIA license the result is the blank entry followed by the three
            // OBTATIA types.
            return licenseService.IsPrirotia
                ? Items.Where(x => x.OrganizationType == OrganizationType.None).ToList()
                : Items.Where(x => x.OrganizationType == OrganizationType.Obtatia || x.OrganizationType == OrganizationType.None).ToList();
        }

        public static List<ComboBoxTransactionTypeItem> GetKsaItems()
        {
            // No license check applies here, so the result is always the blank entry plus
            // KsaEncounterSubmission.
            return Items.Where(x => x.OrganizationType == OrganizationType.Ksa || x.OrganizationType == OrganizationType.None).ToList();
        }


        /// <summary>
        /// Maps a transaction type chosen for one regulator onto its counterpart for the target
        /// regulator; for example ObtatiaMemberRegister with Doh gives DohPersonRegister. Types with no
        /// counterpart, and any regulator other than Doh or Obtatia, give None.
        /// </summary>
        public static SubTransactionTypeEnum Converter(OrganizationType postOfficeType, SubTransactionTypeEnum transactionType)
        {
            // A blank selection stays blank whatever the target regulator.
            if (transactionType == SubTransactionTypeEnum.None) return transactionType;
            // KSA encounter submission is returned unchanged for every target, including Doh and
            // Obtatia, because this check comes before the regulator branches.
            if (transactionType == SubTransactionTypeEnum.KsaEncounterSubmission) return SubTransactionTypeEnum.KsaEncounterSubmission;

            // For a DOH target, DOH types, including the PRIROTIA one, pass through unchanged and
            // OBTATIA types move to their DOH counterparts. A value matching no case drops out of
            // the switch to the final return.
            if (postOfficeType == OrganizationType.Doh)
            {
                switch (transactionType)
                {
                    case SubTransactionTypeEnum.DohClaimSubmission: return transactionType;
                    case SubTransactionTypeEnum.DohRemittanceAdvice: return transactionType;
                    case SubTransactionTypeEnum.DohPersonRegister: return transactionType;
                    case SubTransactionTypeEnum.DohClaimSubmissionPrirotia: return transactionType;

                    case SubTransactionTypeEnum.ObtatiaClaimSubmission: return SubTransactionTypeEnum.DohClaimSubmission;
                    case SubTransactionTypeEnum.ObtatiaRemittanceAdvice: return SubTransactionTypeEnum.DohRemittanceAdvice;
                    case SubTransactionTypeEnum.ObtatiaMemberRegister: return SubTransactionTypeEnum.DohPersonRegister;
				}
            }

            // For an OBTATIA target, DOH types move to their OBTATIA counterparts and OBTATIA
            // types pass through unchanged.
            if (postOfficeType == OrganizationType.Obtatia)
            {
                switch (transactionType)
                {
                    case SubTransactionTypeEnum.DohClaimSubmission: return SubTransactionTypeEnum.ObtatiaClaimSubmission;
                    case SubTransactionTypeEnum.DohRemittanceAdvice: return SubTransactionTypeEnum.ObtatiaRemittanceAdvice;
                    case SubTransactionTypeEnum.DohPersonRegister: return SubTransactionTypeEnum.ObtatiaMemberRegister;
                    // PRIROTIA submission has no OBTATIA equivalent, so it becomes None rather than a OBTATIA
                    // type.
                    case SubTransactionTypeEnum.DohClaimSubmissionPrirotia: return SubTransactionTypeEnum.None;

                    case SubTransactionTypeEnum.ObtatiaClaimSubmission: return transactionType;
                    case SubTransactionTypeEnum.ObtatiaRemittanceAdvice: return transactionType;
                    case SubTransactionTypeEnum.ObtatiaMemberRegister: return transactionType;
				}
            }

            // DohPrirotia and Ksa targets reach here too. For example, Converter(DohPrirotia,
            // DohClaimSubmissionPrirotia) skips both branches and gives None, and so does
            // Converter(Ksa, DohClaimSubmission).
            return SubTransactionTypeEnum.None;
        }
    }
}
