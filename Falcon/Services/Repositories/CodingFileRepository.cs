/*
 * Records coding files (Id, Abbreviation, Title) and checks whether a coding file with a given Id
 * is already stored, using parameterized statements from Core.SqlQueries. Add stamps each record
 * with the current local time at insert, and both methods rethrow database failures as
 * FalconDatabaseException with the parameter values filled into the SQL.
 */
namespace Falcon.Services.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Exceptions;
    using Galvelin.Common.Entities;
    using Galvelin.Common.Extensions;
    using Galvelin.Common.Helpers;
    using DateTimeHelper = Falcon.Services.DateTimeHelper;
    using Galvelin.Common.Repositories.Db;
    using Contracts;

    /// <summary>
    /// Only the shared database access from BaseRepository is used, and no other state is kept.
    /// </summary>
    internal class CodingFileRepository : BaseRepository, ICodingFileRepository
    {
        #region Constructor

        public CodingFileRepository(IDbInfrastructure dbInfrastructure)
            : base(dbInfrastructure)
        {}

        #endregion

        #region Public Methods

        public void Add(CodingFile codingFile)
        {
            // Checked first because every parameter below reads a property of codingFile.
            codingFile.ThrowIfNull();

            // CreateDate comes from DateTimeHelper.LocalDateTime at the moment of the call, not
            // from the entity, so the stored creation time is when Add ran.
            var parameters = new List<QueryParameter<SqlDbType, object>>
                                 {
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             // Parameter names must match those in the
                                             // AddCodingFile statement.
                                             Direction = ParameterDirection.Input,
                                             Name = "Id",
                                             Type = SqlDbType.Int,
                                             Value = codingFile.Id
                                         },
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             Direction = ParameterDirection.Input,
                                             Name = "Abbreviation",
                                             Type = SqlDbType.NVarChar,
                                             Value = codingFile.Abbreviation
                                         },
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             Direction = ParameterDirection.Input,
                                             Name = "Title",
                                             Type = SqlDbType.NVarChar,
                                             Value = codingFile.Title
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
                DbInfrastructure.CudOperation<int>(Core.SqlQueries.AddCodingFile, parameters);
            }
            catch (Exception ex)
            {
                // Rebuilds the statement with values substituted so the message shows the record
                // that failed to insert.
                var actualSql = SqlQueryHelper.GetActualQuery(Core.SqlQueries.AddCodingFile, parameters, false);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualSql, ex));
            }
        }
        public bool IsCodingFileExists(int codingFileId)
        {
            var parameters = new List<QueryParameter<SqlDbType,object>>
                                 {
                                     new QueryParameter<SqlDbType, object>
                                         {
                                             Direction = ParameterDirection.Input,
                                             Name = "Id",
                                             Type = SqlDbType.Int,
                                             Value = codingFileId
                                         }
                                 };
            try
            {
                // The count is computed in SQL for the given Id, and any value above zero means
                // the coding file exists.
                var result = DbInfrastructure.GetResultData(Core.SqlQueries.GetCodingFileCount, GetCountValue, parameters);
                return result > 0;
            }
            catch (Exception ex)
            {
                // Same wrapping as Add, so callers only need to handle FalconDatabaseException
                // from this class.
                var actualSql = SqlQueryHelper.GetActualQuery(Core.SqlQueries.GetCodingFileCount, parameters, false);
                throw new FalconDatabaseException(string.Format("SQL statement:{0}. Exception: {1}", actualSql, ex));
            }
        }

        #endregion
    }
}
