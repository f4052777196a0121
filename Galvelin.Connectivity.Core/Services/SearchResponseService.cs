/*
 * Combines the search responses from several searches into one and caps how many file records a
 * response may carry. Merge returns the last failed response if any search failed. Otherwise it
 * flattens all found files, orders them by transaction date and, when there are more than Limit,
 * passes them to Truncate, which keeps the first Limit entries and marks the reply as success with
 * a warning. PrepareResponse applies the same cap to a single response. Limit is shared by every
 * check, and its setter replaces non-positive values with 500000.
 */
using System.Collections.Generic;
using Galvelin.Common.Templates;
using Galvelin.Connectivity.Common.Extensions;
using System.Linq;
using Galvelin.Connect.Entities;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Core.Entities;
using log4net.Core;

namespace Galvelin.Connectivity.Core.Services
{
    internal class SearchResponseService : ISearchResponseService
    {
        /// <summary>
        /// Message attached to every response that Truncate cuts short.
        /// </summary>
        public static readonly string WARNING_RESULT_IS_TRUNCATED = "PostOffice files list is truncated";

        private int _limit;

        /// <summary>
        /// Only the Limit setter takes this lock; the getter reads the field without it.
        /// </summary>
        private readonly object _lock = new object();



        public SearchResponseService(int limit = 500000)
        {
            Limit = limit;
        }


        public int Limit
        {
            get { return _limit; }
            set
            {
                lock (_lock)
                {
                    // A limit of 0 or -5, for example, is logged as a warning and stored as
                    // 500000.
                    if (value <= 0)
                    {
                        LoggerExtensions.ToLog($"Max count of records cannot be {value}. The value will be replaced by {500000}", Level.Warn);

                        value = 500000;
                    }

                    _limit = value;
                }
            }
        }


        public Entities.SearchResponse Merge(IList<Entities.SearchResponse> searchResults)
        {
            if (searchResults == null)
            {
                return null;
            }

            "Check if errors occurred in any of results".ToLog(Level.Debug);

            // One failed search outweighs all the successful ones, so nothing is merged in that
            // case.
            if (searchResults.Any(x => !x.IsSuccess))
            {
                "The list has not Success statuses".ToLog(Level.Debug);

                "Get last failed response".ToLog(Level.Debug);

                // Failures are picked in list order, so with failures at positions 1 and 3 the one
                // at position 3 is returned.
                var lastFailedResponse = searchResults.LastOrDefault(x => !x.IsSuccess);

                return lastFailedResponse;
            }

            "Transaction files got successfully".ToLog(Level.Debug);

            "Merging transaction files in one result object".ToLog(Level.Debug);

            // Files are sorted by date before any truncation, so Truncate keeps the earliest-dated
            // files.
            var result = new List<SearchFileMetaData>(searchResults.SelectMany(x => x.FoundedFiles).OrderBy(x => x.TransactionDate));

            // A count exactly equal to Limit is still a plain Success.
            if (result.Count <= Limit)
            {
                return new Entities.SearchResponse(ShafafiyaReplyCodeEnum.Success, result);
            }

            return Truncate(result);
        }

        public bool IsLimitOfMaxCountOfRecordsExceeded(IList<Entities.SearchResponse> responses)
        {
            if(responses.IsNullOrEmpty())
                return false;

            // Counts across all responses together: two responses of 300000 files each, with Limit
            // 500000, give 600000 and return true. A null or empty list returns false.
            return responses.SelectMany(x => x.FoundedFiles).Count() > Limit;
        }

        public bool IsLimitOfMaxCountOfRecordsExceeded(Entities.SearchResponse response)
        {
            // A null response or a null file list makes the lifted comparison false, so it does
            // not count as exceeded.
            return response?.FoundedFiles?.Count > Limit;
        }

        public Entities.SearchResponse Truncate(IList<SearchFileMetaData> data)
        {
            $"Searching method returned {data.Count} and limit is {Limit}. Result list will be truncated".ToLog(Level.Warn);

            // Keeps the first Limit items in the order given. With 600000 records and Limit
            // 500000, the first 500000 are kept.
            return new Entities.SearchResponse(ShafafiyaReplyCodeEnum.SuccessWithWarning, data.Take(Limit).ToList(), WARNING_RESULT_IS_TRUNCATED);
        }

        public Entities.SearchResponse PrepareResponse(Entities.SearchResponse response)
        {
            if (response == null)
            {
                return null;
            }

            if(!IsLimitOfMaxCountOfRecordsExceeded(response))
            {
                return response;
            }

            // Unlike Merge, the files are not sorted here, so truncation keeps them in their
            // existing order.
            return Truncate(response.FoundedFiles);
        }
    }
}
