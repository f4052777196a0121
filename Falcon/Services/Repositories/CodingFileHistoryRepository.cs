/*
 * Writes and reads versions of a coding file, keeping the raw content as a byte array rather than
 * a protobuf-serialized entity. Add inserts one version through a parameterized statement and
 * returns the long that statement yields; GetByCodingFileAndCreateDate and Get run their queries
 * and share the private GetCodingFileHistory mapper, with Get keeping only the first row. The
 * repository holds no state beyond the database infrastructure passed to BaseRepository, and each
 * failure is rethrown as FalconDatabaseException carrying the inlined SQL text.
 */
namespace Falcon.Services.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using Falcon.Entities;
    using Falcon.Exceptions;
    using Falcon.Services.Repositories.Contracts;

    using Galvelin.Common.Entities;
    using Galvelin.Common.Extensions;
    using Galvelin.Common.Helpers;
    using DateTimeHelper = Falcon.Services.DateTimeHelper;
    using Galvelin.Common.Repositories.Db;
    using Galvelin.Common.Services;

    /// <summary>
    /// Stores each version of a coding file, including its raw content, with the update it came
    /// from.
    /// </summary>
    internal class CodingFileHistoryRepository : BaseRepository, IRepository<CodingFileHistory>
    {
        /// <summary>
        /// Needs only the database infrastructure; there is no protobuf service because Content is
        /// stored as given.
        /// </summary>
        public CodingFileHistoryRepository(IDbInfrastructure dbInfrastructure)
            : base(dbInfrastructure)
        {
        }

        /// <summary>
        /// Inserts one version and returns the long the AddCodingFileHistory statement yields; Id
        /// is not sent, and CreateDate is stamped here at insert time rather than read from the
        /// entity.
        /// </summary>
        public long Add(CodingFileHistory codingFileHistory)
        {
            // Throws before any parameter is built, so a null version never reaches the database.
            codingFileHistory.ThrowIfNull();

            // Content goes in as VarBinary exactly as the entity holds it, with no conversion or
            // serialization step.
            var parameters = new List<QueryParameter<SqlDbType, object>>
            {
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "CodingFileId",
                    Type = SqlDbType.Int,
                    Value = codingFileHistory.CodingFileId
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "UpdateId",
                    Type = SqlDbType.BigInt,
                    Value = codingFileHistory.UpdateId
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "Title",
                    Type = SqlDbType.NVarChar,
                    Value = codingFileHistory.Title
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "FullName",
                    Type = SqlDbType.NVarChar,
                    Value = codingFileHistory.FullName
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "Content",
                    Type = SqlDbType.VarBinary,
                    Value = codingFileHistory.Content
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "CreateDate",
                    Type = SqlDbType.DateTime,
                    Value = DateTimeHelper.LocalDateTime
                }
            };

            try
            {
                return this.DbInfrastructure.CudOperation<long>(SqlQueries.AddCodingFileHistory, parameters);
            }
            catch (Exception ex)
            {
                // The failing statement is rebuilt with inlined values, and the inner exception
                // survives only as text inside the message.
                string actualQuery = SqlQueryHelper.GetActualQuery(SqlQueries.AddCodingFileHistory, parameters);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualQuery, ex));
            }
        }

        /// <summary>
        /// Returns the history rows that the query matches for this file and date; the result is a
        /// list, possibly empty.
        /// </summary>
        public IList<CodingFileHistory> GetByCodingFileAndCreateDate(int codingFileId, DateTime createDateTime)
        {
            // CreateDate is sent as SqlDbType.DateTime, whose SQL Server type rounds times to
            // .000, .003 or .007 second steps, so a value ending in .001 seconds is compared as
            // .000.
            var parameters = new List<QueryParameter<SqlDbType, object>>
            {
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "CodingFileId",
                    Type = SqlDbType.Int,
                    Value = codingFileId
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "CreateDate",
                    Type = SqlDbType.DateTime,
                    Value = createDateTime
                }
            };

            try
            {
                // The explicit type argument fixes the result to IList<CodingFileHistory>, which
                // the mapper below produces.
                return this.DbInfrastructure.GetResultData<IList<CodingFileHistory>>(SqlQueries.GetCodingFileHistoryByCodingFileId, GetCodingFileHistory, parameters);
            }
            catch (Exception ex)
            {
                string actualQuery = SqlQueryHelper.GetActualQuery(SqlQueries.GetCodingFileHistoryByCodingFileId, parameters);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualQuery, ex));
            }
        }

        /// <summary>
        /// Returns null when no history row has this id.
        /// </summary>
        public CodingFileHistory Get(long id)
        {
            var parameters = new List<QueryParameter<SqlDbType, object>>
            {
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "Id",
                    Type = SqlDbType.Int,
                    Value = id
                }
            };

            try
            {
                // FirstOrDefault turns an empty mapped list into null; if several rows came back,
                // only the first one read is kept.
                return this.DbInfrastructure.GetResultData<IList<CodingFileHistory>>(SqlQueries.GetCodingFileHistoryById, GetCodingFileHistory, parameters).FirstOrDefault();
            }
            catch (Exception ex)
            {
                string actualQuery = SqlQueryHelper.GetActualQuery(SqlQueries.GetCodingFileHistoryById, parameters);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualQuery, ex));
            }
        }

        #region Private Methods

        /// <summary>
        /// Shared mapper for both reads; the query must return all six columns, and a NULL in Id,
        /// CodingFileId, UpdateId or Content throws on the cast.
        /// </summary>
        private IList<CodingFileHistory> GetCodingFileHistory(IDataReader reader)
        {
            var result = new List<CodingFileHistory>();

            // Reads until the reader is exhausted, so a query with no rows yields an empty list
            // rather than null.
            while (reader.Read())
            {
                // FullName and Title go through ToString, so a NULL in either becomes an empty
                // string instead of throwing; no CreateDate column is read into the returned
                // object.
                var codingFileHistory = new CodingFileHistory
                {
                    Id = (long)reader["Id"],
                    CodingFileId = (int)reader["CodingFileId"],
                    Content = (byte[])reader["Content"],
                    FullName = reader["FullName"].ToString(),
                    Title = reader["Title"].ToString(),
                    UpdateId = (long)reader["UpdateId"],
                };

                result.Add(codingFileHistory);
            }

            return result;
        }

        #endregion
    }
}
