/*
 * Persists individual code changes and reads them back per update history entry, storing each
 * entity through the injected protobuf service as VarBinary blobs. Add inserts one change through
 * a parameterized statement and returns the long that statement yields, while AddAll builds a
 * DataTable with the same columns and bulk-inserts it in one call. GetCodeUpdates runs a query
 * keyed on the history id and hands the reader to the private overload of the same name, which
 * rebuilds each CodeUpdate and deserializes both blobs. Every database failure is rethrown as
 * FalconDatabaseException, with the inlined SQL text wherever a single statement was run.
 */
namespace Falcon.Services.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    using Falcon.Exceptions;
    using Falcon.Services.Contracts;
    using Falcon.Services.Repositories.Contracts;

    using Galvelin.Common.Entities;
    using Galvelin.Common.Extensions;
    using Galvelin.Common.Helpers;
    using DateTimeHelper = Falcon.Services.DateTimeHelper;
    using Galvelin.Common.Repositories.Db;
    using Galvelin.Common.Services;

    /// <summary>
    /// Records individual code changes, each tied to a coding file update history entry, with new
    /// and previous values as protobuf blobs.
    /// </summary>
    internal class CodeUpdateRepository<TEntity> : BaseRepository, ICodeUpdateRepository<TEntity> where TEntity : BaseCode
    {
        /// <summary>
        /// Used in both directions, Serialize in Add and AddAll and Deserialize in the reader
        /// mapper, so stored blobs can only be read back through a compatible service.
        /// </summary>
        private readonly IProtobufService<TEntity> _protobufService;

        public CodeUpdateRepository(IDbInfrastructure dbInfrastructure, IProtobufService<TEntity> protobufService)
            : base(dbInfrastructure)
        {
            this._protobufService = protobufService;
        }

        /// <summary>
        /// Inserts one change and returns the long the AddCodeUpdate statement yields. Value is
        /// always serialized, while a null PreviousValue is sent as a null parameter value;
        /// CreateDate is stamped here at insert time rather than taken from the entity.
        /// </summary>
        public long Add(CodeUpdate<TEntity> codeUpdate)
        {
            // Throws before any serialization or parameter building, so a null update never
            // reaches the database.
            codeUpdate.ThrowIfNull();

            // ModificationFlag is cast to byte for the TinyInt parameter, which keeps only the low
            // eight bits: a flag of 3 is sent as 3 and read back as (ModificationFlagEnum)3, but
            // an enum value of 256 would be sent as 0.
            var parameters = new List<QueryParameter<SqlDbType, object>>
            {
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "Code",
                    Type = SqlDbType.NVarChar,
                    Value = codeUpdate.Code
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "Value",
                    Type = SqlDbType.VarBinary,
                    Value = this._protobufService.Serialize(codeUpdate.Value)
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "PreviousValue",
                    Type = SqlDbType.VarBinary,
                    Value = codeUpdate.PreviousValue != null ? this._protobufService.Serialize(codeUpdate.PreviousValue) : null
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "CodingFileId",
                    Type = SqlDbType.Int,
                    Value = codeUpdate.CodingFileId
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "ModificationFlag",
                    Type = SqlDbType.TinyInt,
                    Value = (byte)codeUpdate.ModificationFlag
                },
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "fkCodingFileUpdatesHistoryId",
                    Type = SqlDbType.BigInt,
                    Value = codeUpdate.CodingFileUpdateHistoryId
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
                return this.DbInfrastructure.CudOperation<long>(SqlQueries.AddCodeUpdate, parameters);
            }
            catch (Exception ex)
            {
                // On failure the statement is rebuilt with its parameter values inlined, and the
                // inner exception is kept only as text in the message through its ToString.
                string actualQuery = SqlQueryHelper.GetActualQuery(SqlQueries.AddCodeUpdate, parameters);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualQuery, ex));
            }
        }

        /// <summary>
        /// Bulk counterpart of Add: each change becomes one DataTable row and all rows go to the
        /// database in a single BulkInsert call; nothing is returned, so callers get no new ids
        /// back.
        /// </summary>
        public void AddAll(IList<CodeUpdate<TEntity>> codeUpdates)
        {
            codeUpdates.ThrowIfNull();

            // Column names must match the row writes and the mapping keys below; the entity is
            // bulk-inserted into the same columns as Add.
            var dataTable = new DataTable("CodeUpdates");
            dataTable.Columns.AddRange(new[]
                                           {
                                               new DataColumn("Code"),
                                               new DataColumn("Value", typeof(byte[])),
                                               new DataColumn("PreviousValue", typeof(byte[])),
                                               new DataColumn("CodingFileId", typeof(int)),
                                               new DataColumn("ModificationFlag", typeof(byte)),
                                               new DataColumn("fkCodingFileUpdatesHistoryId", typeof(long)),
                                               new DataColumn("CreateDate", typeof(DateTime)),
                                           });

            // An empty list produces a table with no rows, which is still passed to BulkInsert.
            foreach (var codeUpdate in codeUpdates)
            {
                var dataRow = dataTable.NewRow();
                dataRow["Code"] = codeUpdate.Code;
                // Value is serialized without a null check, so only PreviousValue is treated as
                // optional in a row.
                dataRow["Value"] = this._protobufService.Serialize(codeUpdate.Value);
                // A null PreviousValue is written to the row as a null value.
                dataRow["PreviousValue"] = codeUpdate.PreviousValue != null ? this._protobufService.Serialize(codeUpdate.PreviousValue) : null;
                dataRow["CodingFileId"] = codeUpdate.CodingFileId;
                // The byte cast matches the TinyInt column; the reader reverses it with (byte)
                // then (int).
                dataRow["ModificationFlag"] = (byte)codeUpdate.ModificationFlag;
                dataRow["fkCodingFileUpdatesHistoryId"] = codeUpdate.CodingFileUpdateHistoryId;
                // Stamped per row inside the loop, so a large batch can carry slightly different
                // CreateDate values.
                dataRow["CreateDate"] = DateTimeHelper.LocalDateTime;
                dataTable.Rows.Add(dataRow);
            }

            // Keys are DataTable column names and values are database column names; all seven map
            // to themselves, so renaming a database column only needs the right-hand side changed.
            var columnsMapping = new Dictionary<string, string>
            {
                { "Code", "Code" },
                { "Value", "Value" },
                { "PreviousValue", "PreviousValue" },
                { "CodingFileId", "CodingFileId" },
                { "ModificationFlag", "ModificationFlag" },
                { "fkCodingFileUpdatesHistoryId", "fkCodingFileUpdatesHistoryId" },
                { "CreateDate", "CreateDate" },
            };

            try
            {
                this.DbInfrastructure.BulkInsert(dataTable, columnsMapping);
            }
            catch (Exception ex)
            {
                // A bulk copy has no single statement to inline, so only the inner exception text
                // is reported.
                throw new FalconDatabaseException(string.Format("Exception: {0}", ex));
            }
        }

        /// <summary>
        /// Returns all code changes recorded under one update history entry; none yields an empty
        /// list.
        /// </summary>
        public IList<CodeUpdate<TEntity>> GetCodeUpdates(long updateHistoryId)
        {
            // The history id is sent as BigInt, matching the long written by Add and AddAll.
            var parameters = new List<QueryParameter<SqlDbType, object>>
            {
                new QueryParameter<SqlDbType, object>
                {
                    Direction = ParameterDirection.Input,
                    Name = "fkCodingFileUpdatesHistoryId",
                    Type = SqlDbType.BigInt,
                    Value = updateHistoryId
                }
            };

            try
            {
                // The method group resolves to the private IDataReader overload below, which
                // GetResultData uses to turn the returned rows into the list.
                return this.DbInfrastructure.GetResultData(SqlQueries.GetCodeUpdates, this.GetCodeUpdates, parameters);
            }
            catch (Exception ex)
            {
                string actualQuery = SqlQueryHelper.GetActualQuery(SqlQueries.GetCodeUpdates, parameters);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualQuery, ex));
            }
        }

        /// <summary>
        /// Maps every row of the reader into a CodeUpdate, yielding an empty list when there are
        /// none; the query must return Code, Value, PreviousValue, ModificationFlag and
        /// CodingFileId, with Value and CodingFileId never NULL.
        /// </summary>
        private IList<CodeUpdate<TEntity>> GetCodeUpdates(IDataReader reader)
        {
            var codeUpdates = new List<CodeUpdate<TEntity>>();

            while (reader.Read())
            {
                // ToString turns a NULL Code into an empty string rather than throwing.
                string code = reader["Code"].ToString();
                var serializedValue = (byte[])reader["Value"];
                // Read with as rather than a cast because PreviousValue may be NULL, which becomes
                // null here.
                var previousSerializedValue = reader["PreviousValue"] as byte[];
                // The column comes back as a byte, so it must be unboxed to byte before widening
                // to int.
                var modificationFlag = (int)(byte)reader["ModificationFlag"];
                // Unboxed straight to int, so the column must come back as an int value.
                var codingFileId = (int)reader["CodingFileId"];

                // CodingFileUpdateHistoryId is not read back; callers already know it from the
                // query argument.
                var codeUpdate = new CodeUpdate<TEntity>
                {
                    Code = code,
                    Value = this._protobufService.Deserialize(serializedValue),
                    ModificationFlag = (ModificationFlagEnum)modificationFlag,
                    CodingFileId = codingFileId
                };

                // Deserialize is only called when a blob exists, so a change without a previous
                // value keeps PreviousValue at its default instead of passing null into the
                // protobuf service.
                if (previousSerializedValue != null)
                {
                    codeUpdate.PreviousValue = this._protobufService.Deserialize(previousSerializedValue);
                }

                codeUpdates.Add(codeUpdate);
            }

            return codeUpdates;
        }
    }
}
