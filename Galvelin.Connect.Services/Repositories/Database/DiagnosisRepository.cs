using System;
using System.Collections.Generic;
using System.Data;
using Galvelin.Common.Entities;

namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="DiagnosisRepository"/> is used for creating, updating or deleting <see cref="DohDiagnosis"/> entities.
	/// </summary>
	/// <seealso cref="EntityRepositoryBase" />
	/// <seealso cref="IEntityRepository{T}" />
    [Obsolete("DiagnosisRepository is obsolete and not used anymore.")]
    public class DiagnosisRepository : EntityRepositoryBase, IEntityRepository<DohDiagnosis>
	{
		#region Implementation IEntityRepository<T>

		/// <summary>
		/// Inserts the specified diagnosis.
		/// </summary>
		/// <remarks>
		/// If the entities <c>UniqueId</c> is not set, a new <c>UniqueId</c> is generated.
		/// </remarks>
		/// <param name="diagnosis">The <see cref="DohDiagnosis"/>.</param>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="diagnosis"/> is null.</exception>
		public void Insert(DohDiagnosis diagnosis)
		{
			if (diagnosis == null)
			{
				throw new ArgumentNullException("diagnosis");
			}

			if (this.DbInfrastructure == null)
			{
				throw new NullReferenceException(EntityRepositoryBase.ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);
			}

			string sql = SqlStatements.InsertDiagnosisSql;
			CheckSqlStatementParameters(ref sql);

			// Generate an unique reference number if non is set yet.
			if (String.IsNullOrWhiteSpace(diagnosis.UniqueId))
			{
				// The generated id is written back to the caller's entity before the parameters
				// read it.
				diagnosis.UniqueId = Guid.NewGuid().ToString();
			}

			var parameters = CreateParameters(diagnosis);
			this.DbInfrastructure.CudOperation(sql, parameters);
		}

		/// <summary>
		/// Updates the specified diagnosis.
		/// </summary>
		/// <remarks>
		/// If the entity has been marked as deleted, the database operation <see cref="Delete(DohDiagnosis)"/> is invoked.
		/// If the entities <c>UniqueId</c> is not set, the entity is inserted instead.
		/// </remarks>
		/// <param name="entity">The <see cref="DohDiagnosis"/>.</param>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="entity"/> is null.</exception>
		public void Update(DohDiagnosis entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}

			if (this.DbInfrastructure == null)
			{
				throw new NullReferenceException(EntityRepositoryBase.ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);
			}

			string sql = SqlStatements.UpdateDiagnosisSql;
			CheckSqlStatementParameters(ref sql);

			// Ensure we're dealing with an existing entity. If no unique reference number has been set there is nothing to update.
			if (String.IsNullOrWhiteSpace(entity.UniqueId))
			{
				// A missing id is tested before IsDeleted, so an entity that was never stored but
				// is marked deleted gets inserted, not deleted.
				Insert(entity);
				return;
			}
			
			// Check if the entity has been marked as deleted. If so, we invoke the purge/delete.
			if (entity.IsDeleted)
			{
				// Deletion takes the place of the update; no update statement runs for a deleted
				// entity.
				Delete(entity);
				return;
			}

			var parameters = CreateParameters(entity);
			this.DbInfrastructure.CudOperation(sql, parameters);
		}

		/// <summary>
		/// Deletes the specified diagnosis.
		/// </summary>
		/// <param name="entity">The <see cref="DohDiagnosis"/>.</param>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="entity"/> is null.</exception>
		public void Delete(DohDiagnosis entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}

			if (this.DbInfrastructure == null)
			{
				throw new NullReferenceException(EntityRepositoryBase.ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);
			}

			// The id is placed straight into the statement text, with each single quote doubled so
			// it stays inside one literal, e.g. a'b becomes a''b. A null id formats as an empty
			// string. No prefix adaptation runs here because no parameters are used.
			string sql = string.Format(SqlStatements.DeleteDiagnosisSql, entity.UniqueId?.Replace("'", "''"));

			// A null parameter list is passed because the value is already inside the SQL text.
			this.DbInfrastructure.CudOperation(sql, null);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Creates the parameters.
		/// </summary>
		/// <param name="diagnosis">The DohDiagnosis instance.</param>
		/// <returns></returns>
		private IEnumerable<QueryParameter<SqlDbType, object>> CreateParameters(DohDiagnosis diagnosis)
		{
			var parameters = new List<QueryParameter<SqlDbType, object>>();

			QueryParameter<SqlDbType, object> queryParameter;

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(DiagnosisDatabaseFields.FIELD_DIAGNOSIS_UNIQUE_ID);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			queryParameter.Value = diagnosis.UniqueId;
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(DiagnosisDatabaseFields.FIELD_DIAGNOSIS_TYPE);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			queryParameter.Value = diagnosis.Type.Value.ToDohDiagnosisTypeAsString();
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(DiagnosisDatabaseFields.FIELD_DIAGNOSIS_CODE);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			queryParameter.Value = diagnosis.Code.Value;
			parameters.Add(queryParameter);

			// The claim and header links are only added when the diagnosis has a parent with a
			// Transaction. Otherwise the list holds four parameters instead of six.
			if (diagnosis.Parent?.Transaction != null)
			{
				queryParameter = new QueryParameter<SqlDbType, object>();
				queryParameter.Name = CreateDatabaseParameterName(DiagnosisDatabaseFields.FIELD_DIAGNOSIS_CLAIM_UNIQUE_ID);
				queryParameter.Direction = ParameterDirection.Input;
				queryParameter.Type = SqlDbType.NVarChar;
				// The claim link is the parent's UniqueId, and the header link is the parent
				// transaction's.
				queryParameter.Value = diagnosis.Parent.UniqueId;
				parameters.Add(queryParameter);

				queryParameter = new QueryParameter<SqlDbType, object>();
				queryParameter.Name = CreateDatabaseParameterName(DiagnosisDatabaseFields.FIELD_DIAGNOSIS_HEADER_UNIQUE_ID);
				queryParameter.Direction = ParameterDirection.Input;
				queryParameter.Type = SqlDbType.NVarChar;
				queryParameter.Value = diagnosis.Parent.Transaction.UniqueId;
				parameters.Add(queryParameter);
			}

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(DiagnosisDatabaseFields.FIELD_DIAGNOSIS_UPLOAD_DATE);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.DateTime;
			queryParameter.Value = DateTime.Now;
			parameters.Add(queryParameter);

			return parameters;
		}

		#endregion
	}
}
