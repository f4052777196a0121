/*
 * Writes a post office transaction header to the database as a single insert. Insert checks its
 * input and the database infrastructure, takes the insert statement from SqlStatements and lets
 * the base class adjust it, and gives the header a unique id if it lacks one. CreateParameters
 * then turns the header into a list of typed input parameters, and CudOperation runs them with the
 * statement. Update and Delete are not implemented, and the class is marked obsolete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galvelin.Common.Entities;
using Galvelin.Common.Extensions;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Services.Repositories.Database
{
    /// <summary>
    /// The Obsolete attribute makes each use of this class raise a compiler warning, but the class
    /// still builds and runs.
    /// </summary>
    [Obsolete("HeaderRepository is obsolete and not used anymore.")]
    public class HeaderRepository : EntityRepositoryBase, IEntityRepository<PostOfficeTransaction>
    {
        /// <summary>
        /// Saves one header row. When the header has no unique id, the method writes a new one into
        /// the caller's object, so the caller can read the generated id afterwards.
        /// </summary>
        public void Insert(PostOfficeTransaction header)
        {
            if (header == null) throw new ArgumentNullException("header");
            // This check runs before any other work, so a missing database context fails here and
            // not later inside CudOperation.
            if (DbInfrastructure == null) throw new NullReferenceException(ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);

            string sqlStatement = SqlStatements.InsertHeaderSql;

            // The statement is passed by ref because the base class may replace its text. The
            // adjusted text is what CudOperation executes.
            CheckSqlStatementParameters(ref sqlStatement);

            // Set the unique identifier.
            if (header.UniqueId.IsNullOrWhiteSpace()) header.UniqueId = Guid.NewGuid().ToString();

            // This call must come after the unique id is set, because the first parameter reads
            // header.UniqueId.
            var dbParameters = CreateParameters(header);

            // The statement and its parameters go to the infrastructure together. The parameter
            // names come from CreateDatabaseParameterName, so they follow the same naming the base
            // class applies to the statement.
            DbInfrastructure.CudOperation(sqlStatement, dbParameters);
        }

        public void Update(PostOfficeTransaction entity)
        {
            throw new NotImplementedException();
        }

        public void Delete(PostOfficeTransaction entity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds one input parameter per header column, in a fixed order, and pairs each name with
        /// an SqlDbType. Enum and wrapped values are converted to the strings or ints that the
        /// columns hold.
        /// </summary>
        private IEnumerable<QueryParameter<SqlDbType, object>> CreateParameters(PostOfficeTransaction header)
        {
            var dbParameters = new List<QueryParameter<SqlDbType, object>>();

            var uniqueId = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("headeruniqueid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = header.UniqueId,
            };
            dbParameters.Add(uniqueId);

            var transactionName = new QueryParameter<SqlDbType, object>()
            {
                Name = CreateDatabaseParameterName("headertransactionname"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = header.TransactionType.Value.ToTransactionTypeAsString(),
            };
            dbParameters.Add(transactionName);

            var senderId = new QueryParameter<SqlDbType, object>()
            {
                Name = CreateDatabaseParameterName("headersenderid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = header.SenderId.Value,
            };
            dbParameters.Add(senderId);

            var receiverId = new QueryParameter<SqlDbType, object>()
            {
                Name = CreateDatabaseParameterName("headerreceiverid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = header.ReceiverId.Value,
            };
            dbParameters.Add(receiverId);

            var transactionDate = new QueryParameter<SqlDbType, object>()
            {
                Name = CreateDatabaseParameterName("headertransactiondate"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.DateTime,
                Value = header.TransactionDate.Value,
            };
            dbParameters.Add(transactionDate);

            var recordCount = new QueryParameter<SqlDbType, object>()
            {
                Name = CreateDatabaseParameterName("headerrecordcount"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.Int,
                Value = header.RecordCount,
            };
            dbParameters.Add(recordCount);

            var dispositionFlag = new QueryParameter<SqlDbType, object>()
            {
                Name = CreateDatabaseParameterName("headerdispositionflag"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = header.DispositionFlag.Value.ToDispositionFlagAsString(),
            };
            dbParameters.Add(dispositionFlag);

            var xmlFileOriginalName = new QueryParameter<SqlDbType, object>()
            {
                Name = CreateDatabaseParameterName("headerxmlfileoriginalname"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = header.TransactionFileName,
            };
            dbParameters.Add(xmlFileOriginalName);

            var xmlFileName = new QueryParameter<SqlDbType, object>()
            {
                Name = CreateDatabaseParameterName("headerxmlfilename"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = header.TransactionFileName,
            };
            dbParameters.Add(xmlFileName);

            var xmlFileContent = new QueryParameter<SqlDbType, object>()
            {
                Name = CreateDatabaseParameterName("headerxmlfilecontent"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.VarBinary,
                Value = header.TransactionFileContent,
            };
            dbParameters.Add(xmlFileContent);

            var validationRulesSet = new QueryParameter<SqlDbType, object>()
            {
                Name = CreateDatabaseParameterName("headervalidationrulesset"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.Int,
                Value = (int)header.ValidationRulesSet,
            };
            dbParameters.Add(validationRulesSet);

            var postOfficeFileId = new QueryParameter<SqlDbType, object>()
            {
                Name = CreateDatabaseParameterName("headerpostofficefileid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = header.PostOfficeId,
            };
            dbParameters.Add(postOfficeFileId);

            var uploadDate = new QueryParameter<SqlDbType, object>()
            {
                Name = CreateDatabaseParameterName("headeruploaddate"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.DateTime,
                Value = DateTime.Now,
            };
            dbParameters.Add(uploadDate);

            return dbParameters;
        }
    }
}
