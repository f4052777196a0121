/*
 * Carries the filter, paging and sorting inputs for a claim search: a creation date range, payer,
 * free text, status, start row, page size, sort direction and sort property.
 */
using Galvelin.Connect;
using System;

namespace Galvelin.Submission.PRIROTIA.Entities
{
    public class ClaimSearchCriteria
    {
        /// <summary>
        /// Backing field so that the setter can also update Status.
        /// </summary>
        SearchOption _statusOption;

        public DateTime? CreationDateFrom { get; set; }

        public DateTime? CreationDateTo { get; set; }

        public string Payer { get; set; }

        public string SearchText { get; set; }

        public SearchOption StatusOption
        {
            get
            {
                return _statusOption;
            }
            set
            {
                _statusOption = value;
                // Status has a private setter and is set only here, so it always follows the last
                // option assigned. Assigning null throws a NullReferenceException.
                Status = value.Value;
            }
        }

        public StatusEnum Status { get; private set; }

        public int StartRowIndex { get; set; }

        public int PageSize { get; set; }

        public bool IsAscendingSorted { get; set; }

        /// <summary>
        /// Needed to perform sorting in LINQ
        /// </summary>
        public string SortableProperty { get; set; }

        public ClaimSearchCriteria()
        {
            // Defaults are StartDate as the sort property and 50 rows per page, with StartRowIndex
            // 0 and IsAscendingSorted false.
            SortableProperty = "StartDate";
            PageSize = 50;
        }
    }
}
