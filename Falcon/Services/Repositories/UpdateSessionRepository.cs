/*
 * Reads and writes update session rows through the database infrastructure held by BaseRepository.
 * Add and the three setters all go through Execute, which runs a parameterised statement and turns
 * any failure into FalconDatabaseException carrying the statement with its values filled in. The
 * setters share GetParameters, so each sends the session Id plus one date under a name of its own.
 * GetUpdateSession reads the rows its statement returns and keeps only the first.
 */
namespace Falcon.Services.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using Falcon.Exceptions;
    using Falcon.Services.Repositories.Contracts;

    using Galvelin.Common.Entities;
    using Galvelin.Common.Helpers;
    using Galvelin.Common.Repositories.Db;

    /// <summary>
    /// Update sessions: one row per update run, its end and when its default and premium
    /// notifications were sent.
    /// </summary>
    internal class UpdateSessionRepository : BaseRepository, IUpdateSessionRepository
    {
        /// <summary>
        /// The infrastructure is handed to BaseRepository and used here through its
        /// DbInfrastructure member.
        /// </summary>
        public UpdateSessionRepository(IDbInfrastructure dbInfrastructure)
            : base(dbInfrastructure)
        {
        }

        public long Add(UpdateSession updateSession)
        {
            // Only the start time is sent; every other session column is left to the statement.
            var parameters = new List<QueryParameter<SqlDbType, object>>
            {
                new QueryParameter<SqlDbType, object> { Direction = ParameterDirection.Input, Name = "UpdateStart", Type = SqlDbType.DateTime, Value = updateSession.UpdateStart }
            };

            // Returns the long value the statement produces, typed by Execute<long>.
            return Execute<long>(SqlQueries.AddUpdateSession, parameters);
        }

        /// <summary>
        /// The session that has not ended yet, or null.
        /// </summary>
        public UpdateSession GetUpdateSession()
        {
            try
            {
                // FirstOrDefault gives null when no row comes back; if several come back, all are
                // read and only the first is kept.
                return DbInfrastructure.GetResultData(SqlQueries.GetUpdateSession, ReadUpdateSessions).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // This statement has no parameters, so its bare text is what gets reported.
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", SqlQueries.GetUpdateSession, ex));
            }
        }

        public void ModifyUpdateEnd(long id, DateTime updateEnd)
        {
            // The int result of the statement is not used by any of the setters.
            Execute<int>(SqlQueries.ModifyUpdateEndSession, GetParameters(id, "UpdateEnd", updateEnd));
        }

        public void SetDefaultNotificationsSent(long id, DateTime sentDate)
        {
            // The date parameter is named DefaultNotificationsSentDate, so the statement has to
            // use that same name.
            Execute<int>(SqlQueries.UpdateSessionsDefaultNotificationSentAndDate, GetParameters(id, "DefaultNotificationsSentDate", sentDate));
        }

        public void SetPremiumNotificationsSent(long id, DateTime sentDate)
        {
            // Same shape as the default setter, with the premium statement and the
            // PremiumNotificationsSentDate name.
            Execute<int>(SqlQueries.UpdateSessionsPremiumNotificationSentAndDate, GetParameters(id, "PremiumNotificationsSentDate", sentDate));
        }

        /// <summary>
        /// Example: GetParameters(7, "UpdateEnd", end) gives Id = 7 as BigInt and UpdateEnd = end
        /// as DateTime, both input parameters.
        /// </summary>
        private static List<QueryParameter<SqlDbType, object>> GetParameters(long id, string dateName, DateTime date)
        {
            return new List<QueryParameter<SqlDbType, object>>
            {
                new QueryParameter<SqlDbType, object> { Direction = ParameterDirection.Input, Name = "Id", Type = SqlDbType.BigInt, Value = id },
                new QueryParameter<SqlDbType, object> { Direction = ParameterDirection.Input, Name = dateName, Type = SqlDbType.DateTime, Value = date }
            };
        }

        /// <summary>
        /// TResult is whatever CudOperation yields for the statement: long for Add, int for the
        /// setters.
        /// </summary>
        private TResult Execute<TResult>(string sqlStatement, List<QueryParameter<SqlDbType, object>> parameters)
        {
            try
            {
                return DbInfrastructure.CudOperation<TResult>(sqlStatement, parameters);
            }
            catch (Exception ex)
            {
                // The statement is rebuilt with its parameter values so the exception text shows
                // the values that were sent.
                var actualQuery = SqlQueryHelper.GetActualQuery(sqlStatement, parameters);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualQuery, ex));
            }
        }

        private IList<UpdateSession> ReadUpdateSessions(IDataReader reader)
        {
            var result = new List<UpdateSession>();

            while (reader.Read())
            {
                // The two sent dates use as DateTime?, so a DBNull becomes null instead of
                // throwing; the other columns use Convert, which throws on DBNull.
                result.Add(new UpdateSession
                {
                    Id = Convert.ToInt64(reader["Id"]),
                    UpdateStart = Convert.ToDateTime(reader["UpdateStart"]),
                    DefaultNotificationsSent = Convert.ToBoolean(reader["DefaultNotificationsSent"]),
                    DefaultNotificationsSentDate = reader["DefaultNotificationsSentDate"] as DateTime?,
                    PremiumNotificationsSent = Convert.ToBoolean(reader["PremiumNotificationsSent"]),
                    PremiumNotificationsSentDate = reader["PremiumNotificationsSentDate"] as DateTime?
                });
            }

            return result;
        }
    }
}
