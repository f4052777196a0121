/*
 * Persists a single activity row through the inherited DbInfrastructure. Insert and Update each
 * validate their input, take a statement from SqlStatements, pass it through
 * CheckSqlStatementParameters and give CudOperation the list built by CreateParameters. Delete
 * instead formats the activity's unique id straight into the delete statement and sends no
 * parameters. Update sends an activity with no unique id to Insert and a deleted activity to
 * Delete, so callers can route every change through Update. Insert writes a new GUID onto the
 * caller's entity when its unique id is blank, and that id then flows into the parameters.
 */
using System.Collections.Generic;
using System.Data;

using Galvelin.Common.Entities;

namespace Galvelin.Connect.Services.Repositories.Database
{
	using System;

	using Galvelin.Common.Extensions;

    /// <summary>
    /// The activity repository class.
    /// </summary>
    [Obsolete("ActivityRepository is obsolete and not used anymore.")]
	public class ActivityRepository : EntityRepositoryBase, IEntityRepository<DohActivity>
    {
        /// <summary>
        /// The insert.
        /// </summary>
        /// <param name="activity">
        /// The activity.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If the <paramref name="activity"/> is null.
        /// </exception>
        /// <exception cref="NullReferenceException">
        /// Thrown when the Database Infrastructure is null.
        /// </exception>
        public void Insert(DohActivity activity)
        {
            // The argument is checked before the infrastructure, so a null activity reports
            // ArgumentNullException even when no database is attached.
            if (activity == null)
            {
                throw new ArgumentNullException("activity");
            }

            // DbInfrastructure comes from the base class and nothing can be executed without it,
            // so the method stops here with NullReferenceException and the base class's message.
            if (this.DbInfrastructure == null)
            {
                throw new NullReferenceException(ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);
            }

            var sql = SqlStatements.InsertActivitySql;
            // sql is passed by reference, so the statement executed below is whatever
            // CheckSqlStatementParameters leaves in it, not necessarily the raw SqlStatements
            // text.
            CheckSqlStatementParameters(ref sql);

            // Whitespace counts as blank, so an id of "  " is replaced too. The GUID is written
            // back onto the entity before CreateParameters reads it, so the caller sees the
            // generated id after the call.
            if (string.IsNullOrWhiteSpace(activity.UniqueId))
            {
                activity.UniqueId = Guid.NewGuid().ToString();
            }

            var parameters = this.CreateParameters(activity);
            this.DbInfrastructure.CudOperation(sql, parameters);
        }

        /// <summary>
        /// Updates activity in the database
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
        public void Update(DohActivity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (this.DbInfrastructure == null)
            {
                throw new NullReferenceException(ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);
            }

            // A blank id means the row was never stored, so Update falls back to Insert, which
            // repeats the null checks and assigns a GUID. This check runs before IsDeleted, so a
            // deleted activity with no id is inserted rather than deleted.
            if (string.IsNullOrWhiteSpace(entity.UniqueId))
            {
                this.Insert(entity);
                return;
            }

            // A deleted flag turns the update into a call to Delete, and the method returns
            // without running UpdateActivitySql.
            if (entity.IsDeleted)
            {
                this.Delete(entity);
                return;
            }

            // Update shares CreateParameters with Insert, so the update statement receives the
            // same named parameters, including a fresh upload date.
            var sql = SqlStatements.UpdateActivitySql;
            CheckSqlStatementParameters(ref sql);
            var parameters = this.CreateParameters(entity);
            this.DbInfrastructure.CudOperation(sql, parameters);
        }

        /// <summary>
        /// The delete.
        /// </summary>
        /// <param name="entity">
        /// The activity.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If the <paramref name="entity"/> is null.
        /// </exception>
        /// <exception cref="NullReferenceException">
        /// Thrown when the Database Infrastructure is null.
        /// </exception>
        public void Delete(DohActivity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (DbInfrastructure == null)
            {
                throw new NullReferenceException(ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);
            }

            // Single quotes are doubled so the id can sit inside a quoted SQL literal: for example
            // a'b becomes a''b. A null id stays null, and string.Format renders a null argument as
            // an empty string.
            var uniqueId = entity.UniqueId == null ? null : entity.UniqueId.Replace("'", "''");
            var sql = string.Format(SqlStatements.DeleteActivitySql, uniqueId);
            // No parameter list is passed because the id is already part of the statement text.
            this.DbInfrastructure.CudOperation(sql, null);
        }

        /// <summary>
        /// The create parameters.
        /// </summary>
        /// <param name="activity">
        /// The activity.
        /// </param>
        /// <returns>
        /// The collection of query parameters.
        /// </returns>
        private IEnumerable<QueryParameter<SqlDbType, object>> CreateParameters(DohActivity activity)
        {
            // Builds twelve input parameters in a fixed order. Each is named through
            // CreateDatabaseParameterName from a lowercase key and given a SqlDbType. Most values
            // are read from the Value of the activity's wrapped fields.
            var parameters = new List<QueryParameter<SqlDbType, object>>();

            var activityUniqueIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("activityuniqueid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = activity.UniqueId
            };
            parameters.Add(activityUniqueIdQueryParameter);

            var activityIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("activityid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = activity.Id.Value
            };
            parameters.Add(activityIdQueryParameter);

            var activityStartQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("activitystart"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.DateTime,
                Value = activity.Start.Value
            };
            parameters.Add(activityStartQueryParameter);

            // The activity type is sent as its integer enum value, matching SqlDbType.Int.
            var activityTypeQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("activitytype"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.Int,
                Value = (int)activity.Type.Value
            };
            parameters.Add(activityTypeQueryParameter);

            var activityCodeQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("activitycode"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = activity.Code.Value
            };
            parameters.Add(activityCodeQueryParameter);

            var activityQuantityQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("activityquantity"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.Decimal,
                Value = activity.Quantity.Value
            };
            parameters.Add(activityQuantityQueryParameter);

            var activityNetQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("activitynet"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.Decimal,
                Value = activity.Net.Value
            };
            parameters.Add(activityNetQueryParameter);

            var activityClinicianQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("activityclinician"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = activity.Clinician.Value
            };
            parameters.Add(activityClinicianQueryParameter);

            var activityPriorAuthorizationIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("activitypriorauthorizationid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = activity.PriorAuthorizationId.Value
            };
            parameters.Add(activityPriorAuthorizationIdQueryParameter);

            // Parent and Parent.Transaction are read without checks, so the activity must already
            // be attached to a claim that belongs to a transaction. Their unique ids link the row
            // to its claim and header.
            var activityClaimUniqueIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("activityclaimuniqueid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = activity.Parent.UniqueId
            };
            parameters.Add(activityClaimUniqueIdQueryParameter);

            var activityHeaderUniqueIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("activityheaderuniqueid"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.NVarChar,
                Value = activity.Parent.Transaction.UniqueId
            };
            parameters.Add(activityHeaderUniqueIdQueryParameter);

            // The upload date comes from the local clock when the parameters are built, not from
            // the activity, so every update overwrites it.
            var activityUploadDateQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("activityuploaddate"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.DateTime,
                Value = DateTime.Now
            };
            parameters.Add(activityUploadDateQueryParameter);

            return parameters;
        }
    }
}
