using System;
using System.Collections.Generic;
using log4net.Core;
using Galvelin.Connect;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.Services;
using Galvelin.Connectivity.Core.Splitters;

namespace Galvelin.Connectivity.Core.Entities
{
    /// <summary>
    /// The searching settings.
    /// </summary>
    public class SearchingSettings
    {
        private static readonly string ERROR_MESSAGE_DATE_TO_LESS_THAN_DATE_FROM = "Provided \"DateTo\" less than \"DateFrom\".";
        private static readonly string ERROR_MESSAGE_MIN_RECORD_COUNT_GREATER_THAN_MAX = "Provided \"MinRecordCount\" greater than \"MaxRecordCount\".";

        /// <summary>
        /// Initializes a new SearchingSettings.
        /// </summary>
        public SearchingSettings(SendingDirectionEnum direction, DownloadStatusEnum transactionStatus)
        {
            // New settings search all dates, file names and transaction types, with record counts
            // unbounded (-1).
            Direction = direction;
            TransactionStatus = transactionStatus;
            CallerLicenses = null;
            ePartner = null;
            TransactionID = TransactionTypeEnum.NONE;
            TransactionFileName = null;

            TransactionFromDate = null;
            TransactionToDate = null;

            MinRecordCount = -1;
            MaxRecordCount = -1;
            // The default response service is built with 500000, and the default splitter halves
            // searches; both can be replaced.
            SearchResponseService = new SearchResponseService(500000);
            SearchSettingsSplitter = new SearchSettingsHalveSplitter();
        }

        /// <summary>
        /// Sending Direction (IN, OUT).
        /// </summary>
        public SendingDirectionEnum Direction { get; }

        /// <summary>
        /// The license no of the user requesting the search.
        /// </summary>
        public string CallerLicenses { get; private set; }

        /// <summary>
        /// If Direction is 'OUT' then Recepient of the transaction. Otherwise if Direction is 'IN' then Sender of the transaction.
        /// </summary>
        public string ePartner { get; private set; }

        /// <summary>
        /// Transaction Type (e-Claim OP), (e-Claim IP), Drug RF, DR ...etc
        /// </summary>
        public TransactionTypeEnum TransactionID { get; private set; }

        /// <summary>
        /// File(s) Status
        /// </summary>
        public DownloadStatusEnum TransactionStatus { get; }

        /// <summary>
        /// File Name Can Be:
        /// - Full File Name: e.g. “8014_ WAM6HUS_2007030986510535_8224.xml”
        /// - Partial File Name: e.g. “8014” returns also 801403, 80148, 8014_56, 8014_ WAM6HUS_2007030909021109_8224.xml
        /// </summary>
        public string TransactionFileName { get; private set; }

        /// <summary>
        /// Transaction Date From.
        /// </summary>
        public DateTime? TransactionFromDate { get; private set; }

        /// <summary>
        /// Transaction Date To.
        /// </summary>
        public DateTime? TransactionToDate { get; private set; }

        /// <summary>
        /// Minimum number of records to be included in a file: used only in Encounter files
        /// </summary>
        public int MinRecordCount { get; private set; }

        /// <summary>
        /// Maximum number of records to be included in a file: used only in Encounter files
        /// </summary>
        public int MaxRecordCount { get; private set; }

        /// <summary>
        /// Gets the search settings splitter
        /// </summary>
        internal ISearchSettingsSplitter SearchSettingsSplitter { get; private set; }

        /// <summary>
        /// Gets the search response service
        /// </summary>
        internal ISearchResponseService SearchResponseService { get; private set; }

        /// <summary>
        /// Add date interval to the filtering.
        /// </summary>
        /// <param name="dateFrom">Transaction Date From (YYYY-MM-DD) </param>
        /// <param name="dateTo">Transaction Date To (YYYY-MM-DD)</param>
        public SearchingSettings AddDateCondition(DateTime? dateFrom, DateTime? dateTo)
        {
            // Backwards ranges are rejected only when both dates are given; one open end is
            // allowed.
            if (dateFrom != null && dateTo != null && dateTo < dateFrom)
            {
                throw new ArgumentException(ERROR_MESSAGE_DATE_TO_LESS_THAN_DATE_FROM);
            }
            TransactionFromDate = dateFrom;
            TransactionToDate = dateTo;
            return this;
        }

        /// <summary>
        /// Add file size interval to the filtering.
        /// </summary>
        /// <param name="minRecordCount">Min number of record</param>
        /// <param name="maxRecordCount">Max number of record</param>
        public SearchingSettings AddRecordCountCondition(int minRecordCount, int maxRecordCount)
        {
            // Zero or negative counts mean no bound and are stored as -1; the order check applies
            // only when both bounds are set.
            if (minRecordCount <= 0)
            {
                minRecordCount = -1;
            }
            if (maxRecordCount <= 0)
            {
                maxRecordCount = -1;
            }
            if (minRecordCount != -1 && maxRecordCount != -1 && minRecordCount > maxRecordCount)
            {
                throw new ArgumentException(ERROR_MESSAGE_MIN_RECORD_COUNT_GREATER_THAN_MAX);
            }
            MinRecordCount = minRecordCount;
            MaxRecordCount = maxRecordCount;
            return this;
        }

        /// <summary>
        /// Sets file name filter as FileNamePart.
        /// </summary>
        /// <returns>The searching settings</returns>
        public SearchingSettings SetFileNameFilter(string partOfFileName)
        {
            // An empty filter is stored as null so it is treated as no file-name filter.
            TransactionFileName = !partOfFileName.IsNullOrEmpty() ? partOfFileName : null;
            return this;
        }

        /// <summary>
        /// Transaction type.
        /// </summary>
        /// <param name="transactionType">Transaction Type (e-Claim OP), (e-Claim IP), Drug RF, DR ...etc </param>
        public SearchingSettings WithTransactionId(TransactionTypeEnum transactionType)
        {
            TransactionID = transactionType;
            return this;
        }

        /// <summary>
        /// Sets the ePartner.
        /// </summary>
        /// <param name="partner">Current ePartner</param>
        /// <returns>The searching settings</returns>
        public SearchingSettings WithPartner(string partner)
        {
            ePartner = partner;
            return this;
        }

        /// <summary>
        /// Sets both the CallerLicenses and ePartner.
        /// </summary>
        /// <param name="callerLicenses">Current callers licenses.</param>
        /// <param name="ePartnerLicenses">Current ePartners licenses.</param>
        /// <returns>The searching settings</returns>
        public SearchingSettings WithLicenses(IList<string> callerLicenses, IList<string> ePartnerLicenses)
        {
            // Lists are stored comma-joined; an empty list is stored as null, not as an empty
            // string.
            CallerLicenses = !callerLicenses.IsNullOrEmpty() ? string.Join(",", callerLicenses) : null;
            ePartner = !ePartnerLicenses.IsNullOrEmpty() ? string.Join(",", ePartnerLicenses) : null;
            return this;
        }

        /// <summary>
        /// Sets search settings splitter to be used in no download files search
        /// </summary>
        /// <param name="searchSettingsSplitter">search splitter instance</param>
        /// <returns>The searching settings</returns>
        public SearchingSettings SetSearchSettingsSplitter(ISearchSettingsSplitter searchSettingsSplitter)
        {
            // Passing null restores the default halving splitter, so the splitter is never null.
            SearchSettingsSplitter = searchSettingsSplitter ?? new SearchSettingsHalveSplitter();
            $"Update search settings splitter to {SearchSettingsSplitter?.GetType().Name}".ToLog(Level.Debug);
            return this;
        }

        /// <summary>
        /// Sets search response service to be used in no download files search
        /// </summary>
        /// <param name="searchResponseService">search response service instance</param>
        /// <returns>The searching settings</returns>
        public SearchingSettings SetSearchResponseService(ISearchResponseService searchResponseService)
        {
            // Passing null restores the default service built with 500000, so it is never null.
            SearchResponseService = searchResponseService ?? new SearchResponseService(500000);
            $"Update search response service to {SearchResponseService?.GetType().Name}".ToLog(Level.Debug);
            return this;
        }
    }
}
