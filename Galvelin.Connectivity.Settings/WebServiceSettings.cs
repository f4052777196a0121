/*
 * Holds how many times a web service call is tried and how long to pause between tries, as a plain
 * container whose setters guard the values. Each setter checks its input before storing it,
 * logging an error and throwing WebServiceSettingsException for anything below 1.
 */
using Galvelin.Connectivity.Settings.Exceptions;
using log4net.Core;
using Newtonsoft.Json;
using Galvelin.Connectivity.Common.Extensions;

namespace Galvelin.Connectivity.Settings
{
    /// <summary>
    /// The container for web service settings.
    /// </summary>
    public class WebServiceSettings : IWebServiceSettings
    {
        public const int DEFAULT_NUMBER_OF_ATTEMPTS = 3;
        public const int DEFAULT_MILLISECONDS_TO_WAIT_BETWEEN_ATTEMPTS = 100;

        private int _numberOfAttempts;
        private int _millisecondsToWaitBetweenAttempts;

        public WebServiceSettings()
        {
            // Three attempts 100 ms apart by default; both setters throw SettingsException for
            // values below 1.
            NumberOfAttempts = DEFAULT_NUMBER_OF_ATTEMPTS;
            MillisecondsToWaitBetweenAttempts = DEFAULT_MILLISECONDS_TO_WAIT_BETWEEN_ATTEMPTS;
        }

        /// <inheritdoc cref="IWebServiceSettings.NumberOfAttempts" />
        public int NumberOfAttempts
        {
            get { return _numberOfAttempts; }
            set
            {
                // The check runs before the assignment, so a rejected value such as 0 leaves the
                // earlier count, 3 by default, in place; at least one attempt stays configured.
                if (value < 1)
                {
                    "NumberOfAttempts could not be less than 1".ToLog(Level.Error);
                    throw new WebServiceSettingsException($"Attempts number is {value}. The value must be grater than 0.");
                }
                _numberOfAttempts = value;
            }
        }

        /// <inheritdoc cref="IWebServiceSettings.MillisecondsToWaitBetweenAttempts" />
        public int MillisecondsToWaitBetweenAttempts
        {
            get { return _millisecondsToWaitBetweenAttempts; }
            set
            {
                // A rejected wait of 0 or less throws before storing, so the previous pause, 100
                // ms by default, is kept.
                if (value < 1)
                {
                    "MillisecondsToWaitBetweenAttempts could not be less than 1".ToLog(Level.Error);
                    throw new WebServiceSettingsException($"Milliseconds value is {value}. The value must be grater than 0.");
                }
                _millisecondsToWaitBetweenAttempts = value;
            }
        }
    }
}
