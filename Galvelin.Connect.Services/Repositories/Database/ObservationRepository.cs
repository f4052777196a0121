/*
 * Inserts observations as database rows; updating or deleting them always throws. Insert checks
 * its argument and DbInfrastructure, takes the insert statement, switches its parameter prefix to
 * the database type, gives the observation a new GUID if it has no unique id, builds the
 * parameters and passes both to CudOperation. DbInfrastructure must be set before Insert runs,
 * because its DatabaseType picks the prefix for both the SQL text and the parameter names, which
 * keeps them matched.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galvelin.Common.Entities;

namespace Galvelin.Connect.Services.Repositories.Database
{
	/// <summary>
	/// <see cref="ObservationRepository"/> is used for creating <see cref="DohObservation"/> entities.
	/// </summary>
	/// <seealso cref="EntityRepositoryBase" />
	/// <seealso cref="IEntityRepository{T}" />
    [Obsolete("ObservationRepository is obsolete and not used anymore.")]
    public class ObservationRepository : EntityRepositoryBase, IEntityRepository<DohObservation>
	{
		#region Implementation IEntityRepository<T>

		/// <summary>
		/// Inserts the specified observation.
		/// </summary>
		/// <remarks>
		/// If the entities <c>UniqueId</c> is not set, a new <c>UniqueId</c> is generated.
		/// </remarks>
		/// <param name="observation">The <see cref="DohObservation"/>.</param>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="observation"/> is null.</exception>
		public void Insert(DohObservation observation)
		{
			if (observation == null)
			{
				throw new ArgumentNullException("observation");
			}

			// This check must come before CheckSqlStatementParameters and CreateParameters, since
			// both read DbInfrastructure.DatabaseType.
			if (this.DbInfrastructure == null)
			{
				throw new NullReferenceException(EntityRepositoryBase.ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);
			}

			string sql = SqlStatements.InsertObservationSql;
			// For Oracle, every '@' in the statement becomes ':', the same prefix that
			// CreateDatabaseParameterName puts on the names; for example "@observationuniqueid"
			// becomes ":observationuniqueid". For any other database type the statement is left
			// unchanged.
			CheckSqlStatementParameters(ref sql);

			// Generate an unique reference number if non is set yet.
			if (String.IsNullOrWhiteSpace(observation.UniqueId))
			{
				// The new id is written back onto the caller's observation, so the caller can read
				// it once Insert returns.
				observation.UniqueId = Guid.NewGuid().ToString();
			}

			// Parameters are built only after the id is assigned, so the unique id parameter
			// carries the generated value.
			var parameters = CreateParameters(observation);
			this.DbInfrastructure.CudOperation(sql, parameters);
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <exception cref="NotSupportedException">Always thrown.</exception>
		public void Update(DohObservation entity)
		{
			// Observations can only be inserted: there is no update or delete statement for them.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <exception cref="NotSupportedException">Always thrown.</exception>
		public void Delete(DohObservation entity)
		{
			// Same as Update: always throws and never touches the database.
			throw new NotSupportedException();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Creates the parameters.
		/// </summary>
		/// <param name="observation">The DohObservation instance.</param>
		/// <returns></returns>
		private IEnumerable<QueryParameter<SqlDbType, object>> CreateParameters(DohObservation observation)
		{
			// Each entry pairs a prefixed field name with its SqlDbType and value; every parameter
			// is input only.
			var parameters = new List<QueryParameter<SqlDbType, object>>();

			QueryParameter<SqlDbType, object> queryParameter;

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ObservationDatabaseFields.FIELD_OBSERVATION_UNIQUE_ID);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			queryParameter.Value = observation.UniqueId;
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ObservationDatabaseFields.FIELD_OBSERVATION_TYPE);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			queryParameter.Value = observation.Type.Value.ToDohObservationTypeAsString();
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ObservationDatabaseFields.FIELD_OBSERVATION_CODE);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			queryParameter.Value = observation.Code.Value;
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ObservationDatabaseFields.FIELD_OBSERVATION_VALUE);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			queryParameter.Value = observation.Value.Value;
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ObservationDatabaseFields.FIELD_OBSERVATION_VALUE_TYPE);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			queryParameter.Value = observation.ValueType.Value;
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ObservationDatabaseFields.FIELD_OBSERVATION_ACTIVTY_UNIQUE_ID);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			// Links the row to its activity through the parent's unique id, so the observation
			// must have a parent.
			queryParameter.Value = observation.Parent.UniqueId;
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ObservationDatabaseFields.FIELD_OBSERVATION_HEADER_UNIQUE_ID);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.NVarChar;
			// The header id is read two levels up, from the parent's parent's Transaction, so that
			// chain must be present when Insert runs.
			queryParameter.Value = observation.Parent.Parent.Transaction.UniqueId;
			parameters.Add(queryParameter);

			queryParameter = new QueryParameter<SqlDbType, object>();
			queryParameter.Name = CreateDatabaseParameterName(ObservationDatabaseFields.FIELD_OBSERVATION_UPLOAD_DATE);
			queryParameter.Direction = ParameterDirection.Input;
			queryParameter.Type = SqlDbType.DateTime;
			// The upload date is the local time at which the parameters are built, so each insert
			// gets its own timestamp.
			queryParameter.Value = DateTime.Now;
			parameters.Add(queryParameter);

			return parameters;
		}

		#endregion
	}
}
