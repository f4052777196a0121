/*
 * Persists entities of type TEntity in a SQL Server Compact database file, storing each one under
 * its Code string as a blob produced by the protobuf service. It also reads and writes a
 * last-update date and a version number, and creates an Info table with a Version column when they
 * are absent. Construction first checks the database file and repairs it if needed. Reads turn
 * stored blobs back into entities through GetCodesCollection, while the description lookups load
 * the whole collection through GetCollection and filter it in memory. Database failures are
 * rethrown as FalconDatabaseException carrying the SQL text, with parameter values filled in where
 * the statement has parameters.
 */
namespace Falcon.Services.Repositories
{
    using System;            
    using System.Collections.Generic; 
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Contracts;
    using Exceptions;
    using Galvelin.Common.Entities;
    using Galvelin.Common.Extensions;
    using Galvelin.Common.Helpers;
    using Galvelin.Common.Repositories.Db;
    using Galvelin.Common.Templates;
    using Services.Contracts;

    /// <summary>
    /// TEntity must derive from BaseCode, whose Code is used as the row key and dictionary key and
    /// whose Description drives the description lookups.
    /// </summary>
    internal class CodesRepository<TEntity> : BaseRepository, ICodesRepository<TEntity>, ICodesConsumer<TEntity> where TEntity : BaseCode
    {
        #region Private Fields

        /// <summary>
        /// Turns entities into the bytes stored in the Value column and turns them back; writers
        /// and GetCodesCollection use this same instance, so stored and read blobs share one
        /// format.
        /// </summary>
        private readonly IProtobufService<TEntity> _protobufService;

        #endregion

        #region Constructor

        public CodesRepository(IDbInfrastructure dbInfrastructure, IProtobufService<TEntity> protobufService)
            : base(dbInfrastructure)
        {
            _protobufService = protobufService;

            // Runs before any other method can be called, so every new instance first checks the
            // database file named in the connection string; this is file-system work and can throw
            // on I/O errors.
            RepairDatabase();
        }

        #endregion

        #region ICodesRepository implementation

        public void CreateTables()
        {
            try
            {
                // The script holds several statements separated by semicolons, which are sent one
                // at a time; on failure the message quotes the whole script, not the piece that
                // failed.
                var queries = Core.SqlQueries.CreateTables.Split(';');
                foreach (var query in queries)
                {
                    DbInfrastructure.CudOperation<int>(query);
                }
            }
            catch (Exception ex)
            {
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", Core.SqlQueries.CreateTables, ex));
            }
        }

        public void CreateInfoTableIfNotExists()
        {
            // CheckTableExists is a format template filled with the table name, and its result is
            // read as a row count.
            var sqlStatementSelect = string.Format(Core.SqlQueries.CheckTableExists, "Info");
            try
            {
                var isTableExists = DbInfrastructure.GetResultData(sqlStatementSelect, GetCountValue);
                // Any nonzero count means the table exists and the creation script is skipped, so
                // repeated calls do nothing further.
                if (isTableExists > 0)
                {
                    return;
                }
                string[] queries = Core.SqlQueries.CreateInfoTable.Split(';');
                foreach (var query in queries)
                {
                    DbInfrastructure.CudOperation<int>(query);
                }
            }
            catch (Exception ex)
            {
                // The message always shows the existence check, even when one of the creation
                // statements was the one that failed.
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", sqlStatementSelect, ex));
            }
        }

        public void CreateVersionColumnIfNotExists()
        {
            var sqlStatementSelect = string.Format(Core.SqlQueries.CheckColumnExists,"Info", "Version");
            try
            {
                // Makes sure the Info table exists before its column is checked; a failure there
                // already arrives as FalconDatabaseException and is wrapped again by the catch
                // below.
                CreateInfoTableIfNotExists();

                var isColumnExists = DbInfrastructure.GetResultData(sqlStatementSelect, GetCountValue);
                if (isColumnExists > 0)
                {
                    return;
                }

                var sqlStatementAlter = Core.SqlQueries.CreateVersionColumn;
                DbInfrastructure.CudOperation<int>(sqlStatementAlter);
            }
            catch (Exception ex)
            {
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", sqlStatementSelect, ex));
            }
        }

        /// <summary>
        /// Adds new code
        /// </summary>
        /// <param name="entity">Code to add</param>
        public void AddCode(TEntity entity)
        {
            // Checked first because the parameter list below reads entity.Code and serializes the
            // entity.
            entity.ThrowIfNull();

            var parameters = new List<QueryParameter<SqlDbType, object>>
                                 {
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             // Key carries the code string and Value the
                                             // serialized blob; these names must match the
                                             // parameters used by the AddCode statement.
                                             Name = "Key",
                                             Direction = ParameterDirection.Input,
                                             Type = SqlDbType.NVarChar,
                                             Value = entity.Code
                                         },
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             Name = "Value",
                                             Direction = ParameterDirection.Input,
                                             Type = SqlDbType.Image,
                                             Value = _protobufService.Serialize(entity)
                                         }
                                 };
            try
            {
                DbInfrastructure.CudOperation<string>(Core.SqlQueries.AddCode, parameters);
            }
            catch (Exception ex)
            {
                // Rebuilds the statement with the parameter values substituted, so the message
                // shows what was actually sent.
                var actualSql = SqlQueryHelper.GetActualQuery(Core.SqlQueries.AddCode, parameters, false);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualSql, ex));
            }
        }

        /// <summary>
        /// Adds all new codes
        /// </summary>
        /// <param name="codes">Codes</param>
        public void AddAllCodes(IList<TEntity> codes)
        {
            codes.ThrowIfNull();
            // Column names match the bulk-insert mappings below; Key keeps the DataColumn default
            // type, string, and Value holds byte arrays.
            var table = new DataTable("Codes");
            table.Columns.AddRange(new[] { new DataColumn("Key"), new DataColumn("Value", typeof(byte[])) });

            // Every entity is serialized before the insert starts, so all blobs are held in memory
            // at once; an empty list gives a table with no rows.
            foreach (var cityCode in codes)
            {
                var dataRow = table.NewRow();

                dataRow["Key"] = cityCode.Code;
                dataRow["Value"] = _protobufService.Serialize(cityCode);
                table.Rows.Add(dataRow);
            }

            // Maps each table column to the destination column of the same name.
            var mappings = new Dictionary<string, string>
                {
                    {"Key", "Key"},
                    {"Value", "Value"}
                };
            try
            {
                DbInfrastructure.BulkInsert(table, mappings);
            }
            catch (Exception ex)
            {
                // A bulk insert has no SQL text to quote, so only the exception is reported.
                throw new FalconDatabaseException(string.Format("Exception: {0}", ex));
            }
        }

        /// <summary>
        /// Updates existing code
        /// </summary>
        /// <param name="entity">Code to update</param>
        public void UpdateCode(TEntity entity)
        {
            // Builds the same Key and Value parameters as AddCode and sends them with the
            // UpdateCode statement instead.
            entity.ThrowIfNull();

            var parameters = new List<QueryParameter<SqlDbType, object>>
                                 {
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             Name = "Key",
                                             Direction = ParameterDirection.Input,
                                             Type = SqlDbType.NVarChar,
                                             Value = entity.Code
                                         },
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             Name = "Value",
                                             Direction = ParameterDirection.Input,
                                             Type = SqlDbType.Image,
                                             Value = _protobufService.Serialize(entity)
                                         }
                                 };
            try
            {
                DbInfrastructure.CudOperation<string>(Core.SqlQueries.UpdateCode, parameters);
            }
            catch (Exception ex)
            {
                var actualSql = SqlQueryHelper.GetActualQuery(Core.SqlQueries.UpdateCode, parameters, false);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualSql, ex));
            }
        }

        /// <summary>
        /// Gets single code by key
        /// </summary>
        /// <param name="code">Unique key</param>
        /// <returns>Single code</returns>
        public TEntity GetCode(string code)
        {
            var parameters = new List<QueryParameter<SqlDbType, object>>
                                 {
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             Name = "Key",
                                             Direction = ParameterDirection.Input,
                                             Type = SqlDbType.NVarChar,
                                             Value = code
                                         }
                                 };
            try
            {
                var result = DbInfrastructure.GetResultData(Core.SqlQueries.GetCode, GetCodesCollection, parameters);
                // GetCodesCollection skips rows with an empty Value, so such a key returns null
                // just like a missing one; if several rows come back, only the first one read is
                // returned.
                return result == null ? null : result.FirstOrDefault();
            }
            catch (Exception ex)
            {
                var actualSql = SqlQueryHelper.GetActualQuery(Core.SqlQueries.GetCode, parameters, false);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualSql, ex));
            }
        }

        /// <summary>
        /// Checks if code exists
        /// </summary>
        /// <param name="code">Code</param>
        /// <returns>Flag which indicates whether code exists or not</returns>
        public bool IsCodeValid(string code)
        {
            var parameters = new List<QueryParameter<SqlDbType, object>>
                                 {
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             Name = "Key",
                                             Direction = ParameterDirection.Input,
                                             Type = SqlDbType.NVarChar,
                                             Value = code
                                         }
                                 };
            try
            {
                // Existence is decided by a count in SQL, so no blob is deserialized; any count
                // above zero means valid.
                var result = DbInfrastructure.GetResultData(Core.SqlQueries.GetCodeCount, GetCountValue, parameters);
                return result > 0;
            }
            catch (Exception ex)
            {
                var actualSql = SqlQueryHelper.GetActualQuery(Core.SqlQueries.GetCodeCount, parameters, false);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualSql, ex));
            }
        }

        /// <summary>
        /// Finds codes which contain searching string
        /// </summary>
        /// <param name="searchString">Serching string</param>
        /// <returns>Codes collection</returns>
        public IList<TEntity> FindCode(string searchString)
        {
            // Null, empty or whitespace-only input returns null rather than an empty list, so
            // callers must check for null.
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return null;
            }

            var parameters = new List<QueryParameter<SqlDbType, object>>
                                 {
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             // The parameter name must match the one in
                                             // GetCodesCollectionWithCriteria, which decides how
                                             // rows are matched.
                                             Name = "searchCriteria",
                                             Direction = ParameterDirection.Input,
                                             Type = SqlDbType.NVarChar,
                                             Value = searchString
                                         }
                                 };
            try
            {
                var result = DbInfrastructure.GetResultData(Core.SqlQueries.GetCodesCollectionWithCriteria, GetCodesCollection, parameters);

                return result;
            }
            catch (Exception ex)
            {
                var actualSql = SqlQueryHelper.GetActualQuery(Core.SqlQueries.GetCodesCollectionWithCriteria, parameters, false);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualSql, ex));
            }
        }

        /// <summary>
        /// Gets code by description
        /// </summary>
        /// <param name="description">Description</param>
        /// <returns>Code</returns>
        public TEntity GetCodeByDescription(string description)
        {
            // Loads and deserializes every stored code and then scans them in memory, so the cost
            // grows with the table; == is an exact, case-sensitive comparison and returns
            // whichever match the enumeration reaches first.
            var collection = GetCollection();
            if (collection == null)
            {
                return null;
            }
            var values = collection.Values;
            if (values == null)
            {
                return null;
            }
            return values.FirstOrDefault(x => x.Description == description);
        }

        /// <summary>
        /// Checks whether code exists by description
        /// </summary>
        /// <param name="description">Description</param>
        /// <returns>Flag which indicates whether code exists or not</returns>
        public bool IsCodeValidByDescription(string description)
        {
            var collection = GetCollection();

            // The null-conditional chain turns a null collection or null Values into false instead
            // of throwing.
            return collection?.Values?.Any(x => x.Description == description) ?? false;
        }

        /// <summary>
        /// Gets codes by description
        /// </summary>
        /// <param name="searchString">Description</param>
        /// <returns>Codes</returns>
        public IList<TEntity> FindCodeByDescription(string searchString)
        {
            // Same blank-input rule as FindCode: null is returned, not an empty list.
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return null;
            }
            var collection = GetCollection();

            if (collection == null)
            {
                return null;
            }

            var values = collection.Values;
            
            // Contains is case-sensitive, so "cit" matches "Old city" but not "City"; the result
            // is a new list, empty when nothing matches.
            return values == null ? null : values.Where(x => x.Description.Contains(searchString)).ToList();
        }

        /// <summary>
        /// Gets codes collection
        /// </summary>
        public IList<string> GetCodes()
        {
            try
            {
                // Trim removes padding around stored keys, so "AB  " comes back as "AB".
                var result = DbInfrastructure.GetResultData(Core.SqlQueries.GetCodes, reader => reader.Select(x => x["Key"].ToString().Trim()).ToList());
                return result;
            }
            catch (Exception ex)
            {
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", Core.SqlQueries.GetCodes, ex));
            }
        }

        /// <summary>
        /// Gets codes collection
        /// </summary>
        public IDictionary<string,TEntity> GetCollection()
        {
            try
            {
                // Rows are keyed by Code, and ToDictionary throws if two rows share a Code or a
                // Code is null; that exception is rethrown here as FalconDatabaseException.
                return DbInfrastructure.GetResultData(Core.SqlQueries.GetCodesCollection, GetCodesCollection).ToDictionary(code => code.Code);
            }
            catch (Exception ex)
            {
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", Core.SqlQueries.GetCodesCollection, ex));
            }
        }

        /// <summary>
        /// Removes code by key
        /// </summary>
        /// <param name="code">Unique key</param>
        public void RemoveCode(string code)
        {
            var parameters = new List<QueryParameter<SqlDbType, object>>
                                 {
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             Name = "Key",
                                             Direction = ParameterDirection.Input,
                                             Type = SqlDbType.NVarChar,
                                             Value = code
                                         }
                                 };
            try
            {
                DbInfrastructure.CudOperation<string>(Core.SqlQueries.RemoveCode, parameters);
            }
            catch (Exception ex)
            {
                var actualSql = SqlQueryHelper.GetActualQuery(Core.SqlQueries.RemoveCode, parameters, false);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualSql, ex));
            }
        }

        /// <summary>
        /// Removes all codes by key
        /// </summary>
        /// <param name="codes">Unique keys</param>
        public void RemoveAllCodes(IList<string> codes)
        {
            codes.ThrowIfNull();
            // Declared outside the try so the catch can quote the batch being built when the
            // failure happened; it is null if the failure comes before the first batch, and then
            // the template is filled with empty text.
            StringBuilder builder = null;
            try
            {
                // Groups codes by position divided by 1000, so 2500 codes give batches of 1000,
                // 1000 and 500; an empty list gives no batch and sends no statement.
                var splitted = codes.Select((x, i) => new {Index = i, Value = x})
                        .GroupBy(x => x.Index/1000)
                        .Select(x => x.Select(v => v.Value).ToList())
                        .ToList();

                foreach (var group in splitted)
                {
                    builder = new StringBuilder();
                    foreach (var code in group)
                    {
                        // Each code becomes a quoted SQL literal with inner single quotes doubled,
                        // and null becomes an empty literal, so O'B is written as 'O''B',.
                        builder.Append(string.Format("'{0}',", (code ?? string.Empty).Replace("'", "''")));
                    }
                    // Drops the trailing comma; every group holds at least one code, so the
                    // builder is never empty here.
                    builder.Remove(builder.Length - 1, 1);

                    // The literal list fills the template's placeholder and batches are sent one
                    // after another, so when a later batch fails the earlier ones have already
                    // been sent.
                    DbInfrastructure.CudOperation<string>(string.Format(Core.SqlQueries.RemoveAllCodes, builder), null);
                }
            }
            catch (Exception ex)
            {
                var sqlQuery = string.Format(Core.SqlQueries.RemoveAllCodes, builder);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", sqlQuery, ex));
            }
        }

        /// <summary>
        /// Last update date
        /// </summary>
        /// <returns>Date</returns>
        public DateTime? GetLastUpdateDate()
        {
            try
            {
                // Passes the private reader overload below, which returns null when no row or no
                // value is present.
                var result = DbInfrastructure.GetResultData(Core.SqlQueries.GetLastUpdateDate, GetLastUpdateDate);
                return result;
            }
            catch (Exception ex)
            {
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", Core.SqlQueries.GetLastUpdateDate, ex));
            }
        }

        /// <summary>
        /// Updates last update date
        /// </summary>
        /// <param name="lastUpdateDate">Date</param>
        public void UpdateLastUpdateDate(DateTime lastUpdateDate)
        {
            var parameters = new List<QueryParameter<SqlDbType, object>>
                                 {
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             Name = "LastUpdate",
                                             Direction = ParameterDirection.Input,
                                             Type = SqlDbType.DateTime,
                                             Value = lastUpdateDate
                                         }
                                 };
            try
            {
                DbInfrastructure.CudOperation<int>(Core.SqlQueries.UpdateLastUpdateDate, parameters);
            }
            catch (Exception ex)
            {
                var actualSql = SqlQueryHelper.GetActualQuery(Core.SqlQueries.UpdateLastUpdateDate, parameters, false);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualSql, ex));
            }
        }

        /// <summary>
        /// Gets version
        /// </summary>
        /// <returns>Version</returns>
        public int? GetVersion()
        {
            try
            {
                var result = DbInfrastructure.GetResultData(Core.SqlQueries.GetVersion, GetVersion);
                return result;
            }
            catch (Exception ex)
            {
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", Core.SqlQueries.GetVersion, ex));
            }
        }

        /// <summary>
        /// Updates version
        /// </summary>
        /// <param name="version">Version</param>
        public void UpdateVersion(int version)
        {
            var parameters = new List<QueryParameter<SqlDbType, object>>
                                 {
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             Name = "Version",
                                             Direction = ParameterDirection.Input,
                                             Type = SqlDbType.Int,
                                             Value = version
                                         }
                                 };
            try
            {
                DbInfrastructure.CudOperation<int>(Core.SqlQueries.UpdateVersion, parameters);
            }
            catch (Exception ex)
            {
                var actualSql = SqlQueryHelper.GetActualQuery(Core.SqlQueries.UpdateVersion, parameters, false);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualSql, ex));
            }
        }

        #endregion

        #region Help Methods

        private IList<TEntity> GetCodesCollection(IDataReader reader)
        {
            var codes = new List<TEntity>();

            while (reader.Read())
            {
                // as yields null for DBNull or for any value that is not a byte array, and such
                // rows are skipped along with empty arrays instead of being deserialized.
                var valueArray = reader["Value"] as byte[];
                if (valueArray.IsNullOrEmpty())
                {
                    continue;
                }
                codes.Add(_protobufService.Deserialize(valueArray));
            }

            return codes;
        }
        private DateTime? GetLastUpdateDate(IDataReader reader)
        {
            if (!reader.Read())
            {
                return null;
            }
            // Only the first row is read, and DBNull maps to null; the cast unboxes, so the column
            // must hold a DateTime.
            return reader["LastUpdate"] != DBNull.Value ? (DateTime?)reader["LastUpdate"] : null;
        }
        private int? GetVersion(IDataReader reader)
        {
            if (!reader.Read())
            {
                return null;
            }
            // Same first-row and DBNull rules as the date reader; the unboxing cast needs the
            // column to hold an int.
            return reader["Version"] != DBNull.Value ? (int?)reader["Version"] : null;
        }

        private void RepairDatabase()
        {
            // Takes the path from just after "Data Source=" (12 characters) up to the first
            // semicolon in the string; with "Data Source=a.dat;" start is 12, end is 17, and the
            // substring length works out to end minus start, 5, giving "a.dat".
            var startIndex = DbInfrastructure.ConnectionString.IndexOf("Data Source=", StringComparison.Ordinal) + 12;
            var endIndex = DbInfrastructure.ConnectionString.IndexOf(";", StringComparison.Ordinal);
            var filePath = DbInfrastructure.ConnectionString.Substring(startIndex, DbInfrastructure.ConnectionString.Length - (DbInfrastructure.ConnectionString.Length - endIndex + startIndex));
            // A missing file skips the whole check, so a new database is not touched here.
            if (File.Exists(filePath))
            {
                // Every ".dat" in the path is replaced, so "codes.dat" becomes "codes" plus a
                // space, the formatted current time and ".dat".
                var copyFilePath = filePath.Replace(".dat", string.Format(" {0}.dat", DateTime.Now.ToFormattedString("dd-MM-yyyy HH-mm-ss")));
                // The check and repair run on a copy, so the original file changes only when a
                // repair succeeds; true allows overwriting an existing copy.
                File.Copy(filePath, copyFilePath, true);
                using (var engine = new System.Data.SqlServerCe.SqlCeEngine(string.Format("Data Source={0};Max Database Size=4091", copyFilePath)))
                {
                    if (!engine.Verify())
                    {
                        // Repair runs only when the first Verify fails, keeping every row that can
                        // be recovered.
                        engine.Repair(null, System.Data.SqlServerCe.RepairOption.RecoverAllPossibleRows);
                        // The repaired copy replaces the original only if it now verifies;
                        // otherwise the original is left as it was.
                        if (engine.Verify())
                        {
                            File.Copy(copyFilePath, filePath, true);
                        }
                    }
                }
                // The copy and its .log file are deleted whether or not a repair was needed.
                File.Delete(copyFilePath);
                File.Delete(Path.ChangeExtension(copyFilePath, "log"));
            }
        }

        #endregion
    }
}
