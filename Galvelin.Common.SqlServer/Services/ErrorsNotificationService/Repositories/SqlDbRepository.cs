/*
 * Reads pending error rows from the Logs table of the database named by the PostOfficeLogsDb
 * connection string, and flags them as reported once they have been sent. GetLastErrors maps each
 * row to ErrorMetadata, then turns it into a dictionary entry from IssueId to one formatted line
 * of text. MarkAsReported takes that same dictionary back and updates the rows by its keys. Every
 * failure is logged and rethrown as CommonException, which the notification service sends as a
 * plain message.
 */
using System;
using System.Data;
using System.Configuration;
using Galvelin.Common.Entities;
using Galvelin.Common.Exceptions;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services;
using System.Collections.Generic;
using System.Text;

namespace Galvelin.Common.SqlServer.Services.ErrorsNotificationService.Repositories
{
    public class SqlDbRepository : IDbRepository
    {
        private readonly IDbInfrastructure _dbInfrastructure;

        public SqlDbRepository()
        {
            try
            {
                _dbInfrastructure = new SqlDbInfrastructure();
                // The commandTimeout passed here is 0, which for SqlCommand means no time limit. A
                // missing connection string entry throws here and ends up as CommonException.
                _dbInfrastructure.Initialize(ConfigurationManager.ConnectionStrings["PostOfficeLogsDb"].ConnectionString, 0);
            }
            catch (Exception ex)
            {
                LoggingService.WriteMessageToLog(Guid.NewGuid(), ex.Message);
                throw new CommonException("Error has occured while SqlDbRepository object was initializing.");
            }
        }
        
        /// <summary>
        /// Marks errors as already reported
        /// </summary>
        /// <param name="reportedErrors">Reported errors keyed by error identificator</param>
        public void MarkAsReported(IDictionary<string, string> reportedErrors)
        {
            try
            {
                // GetErrorIds turns the keys into a quoted list, so keys 7 and 9 give IssueId IN
                // ('7','9'). The notification service calls this only with a non-empty dictionary.
                var sql = string.Format("UPDATE Logs SET IsReported = 1 WHERE IssueId IN ({0})", GetErrorIds(reportedErrors));
                _dbInfrastructure.CudOperation(sql);
            }
            catch (Exception ex)
            {
                LoggingService.WriteMessageToLog(Guid.NewGuid(), ex.ToString());
                throw new CommonException("Error has occured while mark errors as uploaded.");
            }
        }

        /// <summary>
        /// Retrieves not reported errors from database
        /// </summary>
        /// <returns>List of not reported errors</returns>
        public IDictionary<string, string> GetLastErrors()
        {
            try
            {
                // Only rows that are both unreported and at trace level ERROR are fetched, so rows
                // at other levels are never flagged here.
                const string sql = "SELECT IssueId, ClassName, FileName, LineNumber, LogDescription, LogDate, ComputerName " +
                                   "FROM Logs WHERE IsReported = 0 AND TraceLevel = 'ERROR'";

                var errors = _dbInfrastructure.GetResultData(sql, GetNotReportedErrors);

                return GetErrors(errors);
            }
            catch (Exception ex)
            {
                LoggingService.WriteMessageToLog(Guid.NewGuid(), ex.Message);
                throw new CommonException("Error has occured while service was trying to retrieve not marked errors from database.");
            }
        }

        /// <summary>
        /// Runs inside GetResultData while the reader is still open. It copies every column as text
        /// through ToString, so a database NULL becomes an empty string.
        /// </summary>
        private IList<ErrorMetadata> GetNotReportedErrors(IDataReader reader)
        {
            var notReportedErrors = new List<ErrorMetadata>();
            while (reader.Read())
            {
                var error = new ErrorMetadata
                {
                    ClassName = reader["ClassName"].ToString(),
                    ErrorDescription = reader["LogDescription"].ToString(),
                    ErrorId = reader["IssueId"].ToString(),
                    FileName = reader["FileName"].ToString(),
                    LineNumber = reader["LineNumber"].ToString(),
                    LogDate = reader["LogDate"].ToString(),
                    ComputerName = reader["ComputerName"].ToString()
                };

                notReportedErrors.Add(error);
            }

            return notReportedErrors;
        }

        private Dictionary<string, string> GetErrors(IEnumerable<ErrorMetadata> errors)
        {
            if (errors == null) return null;
            var errorList = new Dictionary<string, string>();
            foreach (var error in errors)
            {
                var errorBody = String.Format("LogDate: {0}. FileName: {1}. ClassName: {2}. " +
                                              "LineNumber: {3}. ErrorDescription: {4}. ComputerName: {5}",
                                              error.LogDate, error.FileName, error.ClassName, error.LineNumber,
                                              error.ErrorDescription, error.ComputerName);
                // Dictionary.Add throws on a repeated IssueId, and GetLastErrors turns that into
                // CommonException, so no error is returned or sent in that run.
                errorList.Add(error.ErrorId, errorBody);
            }
            return errorList;
        }

        /// <summary>
        /// Quotes every key and doubles any single quote inside it, so keys a and b'c give
        /// 'a','b''c'. The trailing comma is removed, and an empty dictionary gives an empty
        /// string.
        /// </summary>
        private string GetErrorIds(IDictionary<string, string> reportedErrors)
        {
            var builder = new StringBuilder();
            foreach (var key in reportedErrors.Keys)
            {
                builder.AppendFormat("'{0}',", key.Replace("'", "''"));
            }

            if (builder.Length > 0) builder.Remove(builder.Length - 1, 1);

            return builder.ToString();
        }
    }
}
