using System.Collections.Generic;
using System.Linq;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Services.Interfaces;

namespace Galvelin.Submission.Repositories
{
    /// <summary>
    /// The validation rules the main window offers. The combo box selects by reference, so
    /// GetItem hands back the list's own instances.
    /// </summary>
    public static class PostOfficeTypeItemRepository
    {
        private static readonly List<ComboBoxPostOfficeTypeItem> Items = new List<ComboBoxPostOfficeTypeItem>
        {
            new ComboBoxPostOfficeTypeItem { Name = "DOH", Type = OrganizationType.Doh },
            new ComboBoxPostOfficeTypeItem { Name = "OBTATIA", Type = OrganizationType.Obtatia }
        };

        /// <summary>
        /// The transaction types offered under each rule follow the licence
        /// (TransactionTypeItemsRepository), so every licence gets both rules.
        /// </summary>
        public static IList<ComboBoxPostOfficeTypeItem> GetDataSource(ILicenseService licenseService)
        {
            return Items.ToList();
        }

        /// <summary>
        /// Null for a type with no rule (None, KSA), which clears the selection.
        /// </summary>
        public static ComboBoxPostOfficeTypeItem GetItem(OrganizationType organizationType)
        {
            return Items.FirstOrDefault(x => x.Type == organizationType);
        }
    }
}
