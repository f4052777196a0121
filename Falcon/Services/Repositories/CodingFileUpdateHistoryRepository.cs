/*
 * Maps coding file update history rows to and from the database through the database
 * infrastructure held by BaseRepository. Add sends one history's recorded fields as typed input
 * parameters and returns the long value the statement produces. The two not-notified readers
 * differ only in the statement they hand to one shared reader. Both catch blocks rethrow a
 * database failure as FalconDatabaseException, whose text carries the statement and the original
 * exception.
 */
namespace Falcon.Services.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    using Falcon.Exceptions;
    using Falcon.Services.Repositories.Contracts;

    using Galvelin.Common.Entities;
    using Galvelin.Common.Helpers;
    using Galvelin.Common.Repositories.Db;

    /// <summary>
    /// Records the result of each coding file within an update session and finds the results whose
    /// session has not yet notified its subscribers.
    /// </summary>
    internal class CodingFileUpdateHistoryRepository : BaseRepository, ICodingFileUpdateHistoryRepository
    {
        /// <summary>
        /// The infrastructure is handed to BaseRepository and used here through its
        /// DbInfrastructure member.
        /// </summary>
        public CodingFileUpdateHistoryRepository(IDbInfrastructure dbInfrastructure)
            : base(dbInfrastructure)
        {
        }

        public long Add(CodingFileUpdateHistory codingFileUpdateHistory)
        {
            // Id is not sent, only the five recorded fields; each parameter name has to match the
            // one SqlQueries.AddUpdateHistory uses.
            var parameters = new List<QueryParameter<SqlDbType, object>>
            {
                new QueryParameter<SqlDbType, object> { Direction = ParameterDirection.Input, Name = "CodingFileId", Type = SqlDbType.Int, Value = codingFileUpdateHistory.CodingFileId },
                new QueryParameter<SqlDbType, object> { Direction = ParameterDirection.Input, Name = "UpdateStart", Type = SqlDbType.DateTime, Value = codingFileUpdateHistory.UpdateStart },
                new QueryParameter<SqlDbType, object> { Direction = ParameterDirection.Input, Name = "UpdateEnd", Type = SqlDbType.DateTime, Value = codingFileUpdateHistory.UpdateEnd },
                new QueryParameter<SqlDbType, object> { Direction = ParameterDirection.Input, Name = "ChangesFound", Type = SqlDbType.Bit, Value = codingFileUpdateHistory.ChangesFound },
                new QueryParameter<SqlDbType, object> { Direction = ParameterDirection.Input, Name = "UpdateSessionId", Type = SqlDbType.BigInt, Value = codingFileUpdateHistory.UpdateSessionId }
            };

            try
            {
                return DbInfrastructure.CudOperation<long>(SqlQueries.AddUpdateHistory, parameters);
            }
            catch (Exception ex)
            {
                // The reported statement is the one GetActualQuery builds from the statement and
                // these parameters, not the bare statement text.
                var actualQuery = SqlQueryHelper.GetActualQuery(SqlQueries.AddUpdateHistory, parameters);
                // The exception is formatted through its ToString, so the message keeps the inner
                // type and stack trace, not only its message.
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualQuery, ex));
            }
        }

        public IList<CodingFileUpdateHistory> GetNotNotifiedDefaultUpdateHistory()
        {
            // Default and premium histories use separate statements; which rows count as not
            // notified is decided by each statement.
            return GetUpdateHistory(SqlQueries.GetNotNotifiedDefaultUpdateHistory);
        }

        public IList<CodingFileUpdateHistory> GetNotNotifiedPremiumUpdateHistory()
        {
            return GetUpdateHistory(SqlQueries.GetNotNotifiedPremiumUpdateHistory);
        }

        private IList<CodingFileUpdateHistory> GetUpdateHistory(string sqlStatement)
        {
            try
            {
                // The statement runs with no parameters, and the reader it opens is handed to
                // ReadUpdateHistory to build the rows.
                return DbInfrastructure.GetResultData(sqlStatement, ReadUpdateHistory);
            }
            catch (Exception ex)
            {
                // With no parameters involved, the bare statement text is enough to repeat the
                // failing query.
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", sqlStatement, ex));
            }
        }

        private IList<CodingFileUpdateHistory> ReadUpdateHistory(IDataReader reader)
        {
            var result = new List<CodingFileUpdateHistory>();

            // A result with no rows gives an empty list, not null.
            while (reader.Read())
            {
                // Each column is read by name and converted; a DBNull in any of them makes Convert
                // throw, which surfaces inside the try above as FalconDatabaseException.
                result.Add(new CodingFileUpdateHistory
                {
                    Id = Convert.ToInt64(reader["Id"]),
                    CodingFileId = Convert.ToInt32(reader["CodingFileId"]),
                    UpdateStart = Convert.ToDateTime(reader["UpdateStart"]),
                    UpdateEnd = Convert.ToDateTime(reader["UpdateEnd"]),
                    ChangesFound = Convert.ToBoolean(reader["ChangesFound"]),
                    UpdateSessionId = Convert.ToInt64(reader["UpdateSessionId"])
                });
            }

            return result;
        }
    }
}
