/*
 * Times one SQL statement and writes it to the debug log together with the statement's parameter
 * values. Call Begin before the statement runs and End after it. Both calls do nothing unless
 * debug logging is enabled.
 */
using System.Diagnostics;
using System.Collections.Generic;
using System.Globalization;
using Humanizer;
using Humanizer.Localisation;
using System.Data;

using Galvelin.Common.Entities;
using Galvelin.Common.Helpers;
using Galvelin.Common.Services;

namespace Galvelin.Common
{
    public class SqlQueryTimeLogger
    {
        public void Begin()
        {
            if (!LoggingService.Log.IsDebugEnabled)
                return;

            // Restart clears any earlier measurement, so one instance can be reused for
            // consecutive statements.
            _queryExecutionTimeTracker.Restart();
        }

        public void End(string sqlStatement, IList<QueryParameter<SqlDbType, object>> parameters = null)
        {
            if (!LoggingService.Log.IsDebugEnabled)
                return;

            _queryExecutionTimeTracker.Stop();
            // The time is given in at most two units between seconds and milliseconds, so even a
            // long run is shown in seconds.
            var queryExecutionTimeFormatted = _queryExecutionTimeTracker.Elapsed.Humanize(2, CultureInfo.InvariantCulture, TimeUnit.Second, TimeUnit.Millisecond);
            string sql = SqlQueryHelper.GetActualQuery(sqlStatement, parameters, false);
            string runtimeInformationMessage = string.Format("SQL statements execution time is {0}. SQL: {1}",
                queryExecutionTimeFormatted, sql);
            LoggingService.Log.Debug(runtimeInformationMessage);
        }

        /// <summary>
        /// Each instance has a single stopwatch, so Begin/End pairs on the same instance must not
        /// overlap.
        /// </summary>
        private readonly Stopwatch _queryExecutionTimeTracker = new Stopwatch();
    }
}
