/*
 * Holds one spreadsheet layout: an organization type, a transaction type, and worksheets with
 * their columns. Init precomputes optimized alternative names for every sheet and column.
 * Subclasses fill Worksheets in their constructors and call Init last, so Init sees the final
 * sheets.
 */
using System.Collections.Generic;
using ErikEJ.SqlCeScripting;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Extensions;
using Galvelin.Common.Templates;
namespace Galvelin.Submission.Services.Patterns
{
    public class BaseFilePattern
    {
        public OrganizationType PostOfficeType { get; set; }

        public SubTransactionTypeEnum TransactionType { get; set; }

        public IList<WorksheetInfo> Worksheets { get; set; } = new List<WorksheetInfo>();
 

        public void Init()
        {
            foreach (WorksheetInfo w in Worksheets)
            {
                CreateOptimizedAlternativeNames(w);
                foreach (ColumnInfo c in w.Columns)
                {
                    CreateOptimizedAlternativeNames(c);
                }
            }
        }

        private void CreateOptimizedAlternativeNames(NameInfo itemInfo)
        {
            if (itemInfo.AlternativeNames.IsNullOrEmpty())
                return;
            // Each call replaces any earlier list with a new one, so running Init twice rebuilds
            // rather than appends. Items whose alternatives IsNullOrEmpty reports as empty are
            // returned from untouched and keep whatever they had.
            itemInfo.OptimizedAlternativeNames = new ColumnList();
            foreach (string name in itemInfo.AlternativeNames)
            {
                itemInfo.OptimizedAlternativeNames.Add(name.ToOptimizedName());
            }
        }
    }
}
