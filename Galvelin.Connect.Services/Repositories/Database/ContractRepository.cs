using System.Collections.Generic;
using System.Data;

using Galvelin.Common.Entities;

namespace Galvelin.Connect.Services.Repositories.Database
{
	using System;

	using Galvelin.Common.Extensions;

    /// <summary>
    /// The contract repository class.
    /// </summary>
    [Obsolete("ContractRepository is obsolete and not used anymore.")]
	public class ContractRepository : EntityRepositoryBase, IEntityRepository<DohContract>
    {
        /// <summary>
        /// The insert.
        /// </summary>
        /// <param name="contract">
        /// The contract.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If the <paramref name="contract"/> is null.
        /// </exception>
        /// <exception cref="NullReferenceException">
        /// Thrown when the Database Infrastructure is null.
        /// </exception>
        public void Insert(DohContract contract)
        {
            // The argument check comes before the infrastructure check, so a null contract always
            // reports ArgumentNullException.
            if (contract == null)
            {
                throw new ArgumentNullException("contract");
            }

            if (DbInfrastructure == null)
            {
                throw new NullReferenceException(ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);
            }

            var sql = SqlStatements.InsertContractSql;
            // CheckSqlStatementParameters may replace the statement text, hence the ref.
            CheckSqlStatementParameters(ref sql);

            // A blank id gets a GUID before the parameters are built. The contract is changed, so
            // the caller keeps the new id.
            if (string.IsNullOrWhiteSpace(contract.UniqueId))
            {
                contract.UniqueId = Guid.NewGuid().ToString();
            }

            var parameters = this.CreateParameters(contract);
            this.DbInfrastructure.CudOperation(sql, parameters);
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        /// <exception cref="NotSupportedException">
        /// Always thrown.
        /// </exception>
        public void Update(DohContract entity)
        {
            // Contracts can only be inserted. Update and Delete always throw.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        /// <exception cref="NotSupportedException">
        /// Always thrown.
        /// </exception>
        public void Delete(DohContract entity)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The create parameters.
        /// </summary>
        /// <param name="contract">
        /// The contract.
        /// </param>
        /// <returns>
        /// The collection of query parameters.
        /// </returns>
        private IEnumerable<QueryParameter<SqlDbType, object>> CreateParameters(DohContract contract)
        {
            // Names come from CreateDatabaseParameterName and must match the placeholders in the
            // statement.
            var parameters = new List<QueryParameter<SqlDbType, object>>();

            var contactUniqueIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("contractuniqueid"), 
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.NVarChar, 
                Value = contract.UniqueId
            };
            parameters.Add(contactUniqueIdQueryParameter);

            var contracPackageNameQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("contractpackagename"),
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.NVarChar, 
                Value = contract.PackageName.Value
            };
            parameters.Add(contracPackageNameQueryParameter);

            // NOTE:  Please note, that contract is a subcategory of a claim: its parent is the claim's member, whose parent is the claim.
            var contractClaimUniqueIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("contractclaimuniqueid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = contract.Parent.Parent.UniqueId
            };
            parameters.Add(contractClaimUniqueIdQueryParameter);

            var contractHeaderUniqueIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("contractheaderuniqueid"),
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.NVarChar, 
                Value = contract.Parent.Parent.Transaction.UniqueId
            };
            parameters.Add(contractHeaderUniqueIdQueryParameter);

            var uploadDateIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("contractuploaddate"),
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.DateTime, 
                Value = DateTime.Now
            };
            parameters.Add(uploadDateIdQueryParameter);

            return parameters;
        }
    }
}
