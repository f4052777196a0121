/*
 * Holds two positive search limits: the number of records a web service returns per call and the
 * total number of records a search may collect. Both setters reject values below 1 by logging an
 * error and throwing SearchSettingsException. The constructor goes through those setters with 500
 * and 500000.
 */
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Settings.Exceptions;
using log4net.Core;
using Newtonsoft.Json;

namespace Galvelin.Connectivity.Settings
{
    /// <summary>
    /// The class to control settings of searching methdos of a webservice.
    /// </summary>
    public class SearchSettings : ISearchSettings
    {
        public const int WEBSERVICE_LIMIT_OF_RECORDS_TO_RETURN = 500;
        public const int MAX_NUMBER_OF_RECORDS_TO_BE_SEARCHED = 500000;

        private int _webServiceLimitOfRecords;
        private int _maxCountOfRecords;

        public SearchSettings()
        {
            WebServiceLimitOfRecords = WEBSERVICE_LIMIT_OF_RECORDS_TO_RETURN;
            MaxCountOfRecords = MAX_NUMBER_OF_RECORDS_TO_BE_SEARCHED;
        }

        /// <inheritdoc cref="ISearchSettings.WebServiceLimitOfRecords" />
        public int WebServiceLimitOfRecords
        {
            get { return _webServiceLimitOfRecords; }
            set
            {
                // For example, 0 or -1 throws and leaves the previous value, while 1 is accepted.
                // Nothing ties this value to MaxCountOfRecords, so the per-call limit may exceed
                // the maximum.
                if (value < 1)
                {
                    $"Try to set {value} as known limit of records from search method of a webservice!".ToLog(Level.Error);
                    throw new SearchSettingsException($"The Search settings cannot set value {value} as a limit of records. " +
                                                       "The value have to be greater than 0.");
                }
                _webServiceLimitOfRecords = value;
            }
        }

        /// <inheritdoc cref="ISearchSettings.MaxCountOfRecords" />
        public int MaxCountOfRecords
        {
            get { return _maxCountOfRecords; }
            set
            {
                if (value < 1)
                {
                    $"Try to set {value} as max count of records for searching algorithm!".ToLog(Level.Error);
                    throw new SearchSettingsException($"The Search settings cannot set value {value} as maximum number of records for searching algorithm. " +
                                                       "The value have to be greater than 0.");
                }
                _maxCountOfRecords = value;
            }
        }
    }
}
