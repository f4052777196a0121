/*
 * Writes a claim, represented by DohRootObject, to the database through the inherited
 * DbInfrastructure. Insert and Update both use the parameter list from CreateParameters and send
 * it, with a statement from SqlStatements, to CudOperation. Delete always throws
 * NotSupportedException. Update formats the claim's unique id into the update statement text
 * before CheckSqlStatementParameters runs, and it also passes that id as a parameter. Both write
 * paths assign a new GUID to the caller's claim when its unique id is blank.
 */
using System.Collections.Generic;
using System.Data;

using Galvelin.Common.Entities;

namespace Galvelin.Connect.Services.Repositories.Database
{
	using System;

	using Galvelin.Common.Extensions;

    /// <summary>
    /// The claim repository class.
    /// </summary>
    [Obsolete("ClaimRepository is obsolete and not used anymore.")]
    public class ClaimRepository : EntityRepositoryBase, IEntityRepository<DohRootObject>
    {
        /// <summary>
        /// The insert.
        /// </summary>
        /// <param name="claim">
        /// The claim.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If the <paramref name="claim"/> is null.
        /// </exception>
        /// <exception cref="NullReferenceException">
        /// Thrown when the Database Infrastructure is null.
        /// </exception>
        public void Insert(DohRootObject claim)
        {
            // A null claim is rejected before the infrastructure is looked at, so the argument
            // error takes priority.
            if (claim == null)
            {
                throw new ArgumentNullException("claim");
            }

            // Without the base class's DbInfrastructure nothing can be executed, so the method
            // fails early with the shared message.
            if (this.DbInfrastructure == null)
            {
                throw new NullReferenceException(ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);
            }

            var sql = SqlStatements.InsertClaimSql;
            // sql is passed by reference, so the executed text is whatever
            // CheckSqlStatementParameters leaves in the variable.
            CheckSqlStatementParameters(ref sql);

            // The GUID must be set before CreateParameters, whose first parameter reads UniqueId.
            // It is written back onto the caller's claim, and whitespace-only ids are replaced as
            // well.
            if (string.IsNullOrWhiteSpace(claim.UniqueId))
            {
                claim.UniqueId = Guid.NewGuid().ToString();
            }

            var parameters = this.CreateParameters(claim);
            this.DbInfrastructure.CudOperation(sql, parameters);
        }

        /// <summary>
        /// Updates claim in the database
        /// </summary>
        /// <param name="entity">
        /// The entity
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If the <paramref name="entity"/> is null.
        /// </exception>
        /// <exception cref="NullReferenceException">
        /// Thrown when the Database Infrastructure is null.
        /// </exception>
        public void Update(DohRootObject entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (this.DbInfrastructure == null)
            {
                throw new NullReferenceException(ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);
            }

            // Quotes are doubled so the id fits inside a quoted SQL literal: x'y becomes x''y. A
            // null id reaches string.Format as null and is rendered as an empty string.
            var uniqueId = entity.UniqueId == null ? null : entity.UniqueId.Replace("'", "''");
            // Formatting happens before the blank-id check below, so a GUID generated there
            // reaches only the parameters, not the text placed into UpdateClaimSql.
            var sql = string.Format(SqlStatements.UpdateClaimSql, uniqueId);

            // The already formatted statement, with the id embedded, is what is checked and
            // possibly replaced through the ref argument.
            CheckSqlStatementParameters(ref sql);

            // A blank id does not redirect to Insert here, unlike the activity and encounter
            // repositories. The claim still goes through the update statement, now carrying a new
            // GUID.
            if (string.IsNullOrWhiteSpace(entity.UniqueId))
            {
                entity.UniqueId = Guid.NewGuid().ToString();
            }

            var parameters = this.CreateParameters(entity);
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
        public void Delete(DohRootObject entity)
        {
            // Always throws, so this repository offers no way to remove a claim.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The create parameters.
        /// </summary>
        /// <param name="claim">
        /// The claim.
        /// </param>
        /// <returns>
        /// The collection of query parameters.
        /// </returns>
        private IEnumerable<QueryParameter<SqlDbType, object>> CreateParameters(DohRootObject claim)
        {
            // Builds twelve or thirteen input parameters, because the header parameter is added
            // only when the claim has a transaction. Member is read for both its id and its
            // Emirates ID number, so the claim must carry a member.
            var parameters = new List<QueryParameter<SqlDbType, object>>();

            var claimUniqueIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("claimuniqueid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = claim.UniqueId
            };
            parameters.Add(claimUniqueIdQueryParameter);

            var claimIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("claimid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = claim.Id.Value
            };
            parameters.Add(claimIdQueryParameter);

            var claimIdPayerQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("claimidpayer"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = claim.IdPayer.Value
            };
            parameters.Add(claimIdPayerQueryParameter);

            var claimMemberIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("claimmemberid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = claim.Member.Id.Value
            };
            parameters.Add(claimMemberIdQueryParameter);

            var claimPayerIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("claimpayerid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = claim.PayerId.Value
            };
            parameters.Add(claimPayerIdQueryParameter);

            var claimProviderIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("claimproviderid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = claim.ProviderId.Value
            };
            parameters.Add(claimProviderIdQueryParameter);

            var claimEmiratesIdNumberQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("claimemiratesidnumber"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = claim.Member.EmiratesIdNumber.Value
            };
            parameters.Add(claimEmiratesIdNumberQueryParameter);

            var claimGrossQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("claimgross"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.Decimal,
                Value = claim.Gross.Value
            };
            parameters.Add(claimGrossQueryParameter);

            var claimPatientShareQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("claimpatientshare"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.Decimal,
                Value = claim.PatientShare.Value
            };
            parameters.Add(claimPatientShareQueryParameter);

            var claimNetQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("claimnet"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.Decimal,
                Value = claim.Net.Value
            };
            parameters.Add(claimNetQueryParameter);

            // With no transaction, the header parameter is left out entirely rather than sent as
            // null, so the list has one fewer entry and no claimheaderuniqueid value comes from
            // this method.
            if (claim.Transaction != null)
            {
                var claimHeaderUniqueIdQueryParameter = new QueryParameter<SqlDbType, object>
                {
                    Name = CreateDatabaseParameterName("claimheaderuniqueid"),
                    Direction = ParameterDirection.Input,
                    Type = SqlDbType.NVarChar,
                    Value = claim.Transaction.UniqueId
                };
                parameters.Add(claimHeaderUniqueIdQueryParameter);
            }

            // The upload date comes from the local clock each time parameters are built, so an
            // update refreshes it.
            var claimUploadDateIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("claimuploaddate"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.DateTime,
                Value = DateTime.Now
            };
            parameters.Add(claimUploadDateIdQueryParameter);

            // The settlement date is read from the claim itself, unlike the upload date above.
            var claimDateSettlementQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("claimdatesettlement"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.DateTime,
                Value = claim.DateSettlement.Value
            };
            parameters.Add(claimDateSettlementQueryParameter);

            return parameters;
        }
    }
}
