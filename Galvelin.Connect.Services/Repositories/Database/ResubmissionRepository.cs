using System;
using System.Collections.Generic;
using System.Data;
using Galvelin.Common.Entities;

namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="ResubmissionRepository"/> is used for creating <see cref="DohResubmission"/> entities.
	/// </summary>
	/// <seealso cref="EntityRepositoryBase" />
	/// <seealso cref="IEntityRepository{T}" />
    [Obsolete("ResubmissionRepository is obsolete and not used anymore.")]
	public class ResubmissionRepository : EntityRepositoryBase, IEntityRepository<DohRootObject>
	{
		#region Implementation IEntityRepository<T>

		/// <summary>
		/// Inserts the specified resubmission.
		/// </summary>
		/// <remarks>
		/// If the entities <c>UniqueId</c> is not set, a new <c>UniqueId</c> is generated.
		/// </remarks>
		/// <param name="rootObject">The <see cref="DohRootObject"/>.</param>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="rootObject"/> is null.</exception>
		public void Insert(DohRootObject rootObject)
		{
			if (rootObject == null)
			{
				throw new ArgumentNullException("rootObject");
			}

			if (this.DbInfrastructure == null)
			{
				throw new NullReferenceException(EntityRepositoryBase.ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);
			}

			// The statement is fetched before the parameters are built so that, on Oracle, every
			// '@' prefix is already turned into ':' and matches the names made by
			// CreateDatabaseParameterName.
			string sql = SqlStatements.InsertResubmissionSql;
			CheckSqlStatementParameters(ref sql);

			// Generate an unique reference number if non is set yet.
			if (String.IsNullOrWhiteSpace(rootObject.UniqueId))
			{
				// This writes the new id back onto the caller's object, so the caller sees the id
				// that was stored.
				rootObject.UniqueId = Guid.NewGuid().ToString();
			}

			var parameters = CreateParameters(rootObject);
			this.DbInfrastructure.CudOperation(sql, parameters);
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <exception cref="NotSupportedException">Always thrown.</exception>
		public void Update(DohRootObject entity)
		{
			// Resubmissions can only be inserted: there is no update or delete statement for them.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <exception cref="NotSupportedException">Always thrown.</exception>
		public void Delete(DohRootObject entity)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Creates the parameters.
		/// </summary>
		/// <param name="rootObject">The DohRootObject instance.</param>
		/// <returns></returns>
		private IEnumerable<QueryParameter<SqlDbType, object>> CreateParameters(DohRootObject rootObject)
		{
			var parameters = new List<QueryParameter<SqlDbType, object>>();

			QueryParameter<SqlDbType, object> queryParameter;

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ResubmissionDatabaseFields.FIELD_RESUBMISSION_UNIQUE_ID);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			// The resubmission row takes the root object's id as its own unique id.
			queryParameter.Value = rootObject.UniqueId;
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ResubmissionDatabaseFields.FIELD_RESUBMISSION_TYPE);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			// With no resubmission the type, comment and attachment values are all null. When a
			// resubmission exists, its Type is read without a check, so it must be set.
			queryParameter.Value = rootObject.HasResubmission() ? rootObject.Resubmission.Type.Value.ToResubmissionTypeAsString() : null;
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ResubmissionDatabaseFields.FIELD_RESUBMISSION_COMMENT);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			queryParameter.Value = rootObject.HasResubmission() ? rootObject.Resubmission.Comment.Value : null;
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ResubmissionDatabaseFields.FIELD_RESUBMISSION_ATTACHMENT_CONTENT);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.VarBinary;
			// The attachment content is only read when a resubmission exists and has an
			// attachment. The order of the && keeps Resubmission from being touched when it is
			// absent.
			queryParameter.Value = rootObject.HasResubmission() && rootObject.Resubmission.HasAttachment() ? rootObject.Resubmission.Attachment.Value.FileContent.Content : null;
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ResubmissionDatabaseFields.FIELD_RESUBMISSION_CLAIM_UNIQUE_ID);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			// This is the same UniqueId as the unique id column, so the claim link and the row id
			// always hold one value.
			queryParameter.Value = rootObject.UniqueId;
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ResubmissionDatabaseFields.FIELD_RESUBMISSION_HEADER_UNIQUE_ID);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			// Transaction is read without a null check, so the root object must carry one.
			queryParameter.Value = rootObject.Transaction.UniqueId;
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ResubmissionDatabaseFields.FIELD_RESUBMISSION_UPLOAD_DATE);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.DateTime;
			// The upload date is local time from DateTime.Now, not UTC, and it is taken when the
			// parameters are built.
			queryParameter.Value = DateTime.Now;
			parameters.Add(queryParameter);

			return parameters;
		}

		#endregion
	}
}
