using System.Collections.Generic;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Entities;

namespace Galvelin.Connectivity.Core.Services
{
    /// <summary>
    /// Merges search results and caps the count of returned files.
    /// </summary>
    public interface ISearchResponseService
    {
        /// <summary>
        /// Gets or sets the maximum count of returned files.
        /// </summary>
        int Limit { get; set; }

        SearchResponse Merge(IList<SearchResponse> searchResults);

        bool IsLimitOfMaxCountOfRecordsExceeded(IList<SearchResponse> responses);

        bool IsLimitOfMaxCountOfRecordsExceeded(SearchResponse response);

        SearchResponse Truncate(IList<SearchFileMetaData> data);

        SearchResponse PrepareResponse(SearchResponse response);
    }
}
