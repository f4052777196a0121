/*
 * Holds a list of claims alongside a TotalCount that is set independently of the list's size.
 */
namespace Galvelin.Submission.PRIROTIA.Entities
{
    using System.Collections.Generic;

    public class ClaimsPagedList
    {
        public int TotalCount { get; set; }

        public IList<Claim> List { get; set; }
    }
}
