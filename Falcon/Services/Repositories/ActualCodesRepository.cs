/*
 * Stores and reads coded values of type TEntity per coding file in a SQL Server database, using
 * the IDbInfrastructure held by BaseRepository. Each value is turned into bytes by the injected
 * protobuf service before writing, and GetActualCodes turns it back when reading, so both
 * directions rely on the same serializer. Single inserts, lookups and the delete use parameterized
 * queries from SqlQueries, while AddAll fills an in-memory table for a bulk insert. Database
 * failures are rethrown as FalconDatabaseException, and where parameters exist the message carries
 * the query text built from them.
 */
namespace Falcon.Services.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using Falcon.Exceptions;
    using Falcon.Services.Contracts;
    using Falcon.Services.Repositories.Contracts;

    using Galvelin.Common.Entities;
    using Galvelin.Common.Extensions;
    using Galvelin.Common.Helpers;
    using DateTimeHelper = Falcon.Services.DateTimeHelper;
    using Galvelin.Common.Repositories.Db;
    using Galvelin.Common.Services;

    public class ActualCodesRepository<TEntity> : BaseRepository, IActualCodesRepository<TEntity> where TEntity : BaseCode
    {
        /// <summary>
        /// Converts TEntity to and from the byte arrays kept in the VarBinary Value column, so a
        /// value read back is only as faithful as this serializer's round trip.
        /// </summary>
        private readonly IProtobufService<TEntity> _protobufService;

        public ActualCodesRepository(IDbInfrastructure dbInfrastructure, IProtobufService<TEntity> protobufService)
            : base(dbInfrastructure)
        {
            this._protobufService = protobufService;
        }

        public long Add(ActualCode<TEntity> actualCode)
        {
            actualCode.ThrowIfNull();

            // CreateDate is not taken from actualCode; it is read from
            // DateTimeHelper.LocalDateTime while this list is built.
            var parameters = new List<QueryParameter<SqlDbType, object>>
            {
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "Code",
                    Type = SqlDbType.NVarChar,
                    Value = actualCode.Code
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "fkCodingFileId",
                    Type = SqlDbType.Int,
                    Value = actualCode.CodingFileId
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "Value",
                    Type = SqlDbType.VarBinary,
                    Value = this._protobufService.Serialize(actualCode.Value)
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
                // Returns the long produced by CudOperation for the insert statement, whatever
                // value the query yields for it.
                return this.DbInfrastructure.CudOperation<long>(SqlQueries.AddActualCode, parameters);
            }
            catch (Exception ex)
            {
                // On failure the query text is rebuilt from the same parameter list so the message
                // shows the statement with its values. The caught exception is included only
                // through its ToString in the message, not as an inner exception.
                string actualQuery = SqlQueryHelper.GetActualQuery(SqlQueries.AddActualCode, parameters);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualQuery, ex));
            }
        }

        public void AddAll(IList<ActualCode<TEntity>> actualCodes)
        {
            actualCodes.ThrowIfNull();

            // The bulk path does not use SqlQueries. Rows go into a DataTable whose column names
            // must match the mapping below.
            var dataTable = new DataTable("ActualCodes");
            // Code is declared without a type, so DataColumn stores it as a string. Value holds
            // the serialized bytes.
            dataTable.Columns.AddRange(new[]
                                           {
                                               new DataColumn("Code"),
                                               new DataColumn("Value", typeof(byte[])),
                                               new DataColumn("fkCodingFileId", typeof(int)),
                                               new DataColumn("CreateDate", typeof(DateTime)),
                                           });

            // Each row is serialized separately and stamped with its own read of LocalDateTime, so
            // stamps within one batch can differ slightly. An empty list still yields an empty
            // table that is passed to BulkInsert.
            foreach (var actualCode in actualCodes)
            {
                var dataRow = dataTable.NewRow();
                dataRow["Code"] = actualCode.Code;
                dataRow["Value"] = this._protobufService.Serialize(actualCode.Value);
                dataRow["fkCodingFileId"] = actualCode.CodingFileId;
                dataRow["CreateDate"] = DateTimeHelper.LocalDateTime;
                dataTable.Rows.Add(dataRow);
            }

            // Source and destination column names are identical here. The keys must match the
            // DataTable columns declared above.
            var columnsMapping = new Dictionary<string, string>
            {
                { "Code", "Code" },
                { "Value", "Value" },
                { "fkCodingFileId", "fkCodingFileId" },
                { "CreateDate", "CreateDate" },
            };

            try
            {
                this.DbInfrastructure.BulkInsert(dataTable, columnsMapping);
            }
            catch (Exception ex)
            {
                // The bulk path has no query text, so only the caught exception's text is wrapped.
                throw new FalconDatabaseException(string.Format("Exception: {0}", ex));
            }
        }

        public IList<ActualCode<TEntity>> GetAll(int codingFileId)
        {
            var parameters = new List<QueryParameter<SqlDbType, object>>
            {
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "fkCodingFileId",
                    Type = SqlDbType.Int,
                    Value = codingFileId
                }
            };

            try
            {
                // GetResultData runs the query and passes the reader to GetActualCodes, which
                // builds the list. A coding file with no rows gives an empty list, not null.
                return this.DbInfrastructure.GetResultData(
                    SqlQueries.GetAllActualCodesForCodingFile,
                    this.GetActualCodes,
                    parameters);
            }
            catch (Exception ex)
            {
                string actualQuery = SqlQueryHelper.GetActualQuery(SqlQueries.GetAllActualCodesForCodingFile, parameters);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualQuery, ex));
            }
        }

        public ActualCode<TEntity> Get(int codingFileId, string code)
        {
            var parameters = new List<QueryParameter<SqlDbType, object>>
            {
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "fkCodingFileId",
                    Type = SqlDbType.Int,
                    Value = codingFileId
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "Code",
                    Type = SqlDbType.NVarChar,
                    Value = code
                }
            };

            try
            {
                // Reuses the list mapper and keeps only the first row. It returns null when
                // nothing matches codingFileId and code, and any further matching rows are
                // ignored.
                return this.DbInfrastructure.GetResultData(
                    SqlQueries.GetActualCodeForCodingFile,
                    this.GetActualCodes,
                    parameters).FirstOrDefault();
            }
            catch (Exception ex)
            {
                string actualQuery = SqlQueryHelper.GetActualQuery(SqlQueries.GetActualCodeForCodingFile, parameters);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualQuery, ex));
            }
        }

        public void DeleteCodesRelatedToCodeFile(int codingFileId)
        {
            var parameters = new List<QueryParameter<SqlDbType, object>>
            {
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "fkCodingFileId",
                    Type = SqlDbType.Int,
                    Value = codingFileId
                }
            };

            try
            {
                // The long returned by CudOperation is discarded.
                this.DbInfrastructure.CudOperation<long>(SqlQueries.DeleteActualCodesRelatedToCodeFile, parameters);
            }
            catch (Exception ex)
            {
                string actualQuery = SqlQueryHelper.GetActualQuery(SqlQueries.DeleteActualCodesRelatedToCodeFile, parameters);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualQuery, ex));
            }
        }

        /// <summary>
        /// Reads every remaining row of the reader in order. Code goes through ToString, so a
        /// database null becomes an empty string. Value and fkCodingFileId are cast directly, and a
        /// null in either makes the cast fail. Each Value is deserialized as it is read, so one
        /// payload that cannot be read stops the whole list.
        /// </summary>
        private IList<ActualCode<TEntity>> GetActualCodes(IDataReader reader)
        {
            var actualCodes = new List<ActualCode<TEntity>>();

            while (reader.Read())
            {
                string code = reader["Code"].ToString();
                var serializedValue = (byte[])reader["Value"];
                int codingFileId = (int)reader["fkCodingFileId"];

                var actualCode = new ActualCode<TEntity>
                {
                    Code = code,
                    Value = this._protobufService.Deserialize(serializedValue),
                    CodingFileId = codingFileId
                };

                actualCodes.Add(actualCode);
            }

            return actualCodes;
        }
    }
}
