/*
 * Persists an observation as one database row by passing an insert statement and typed parameters
 * to the inherited DbInfrastructure. Insert validates its argument and the infrastructure, lets
 * the base class check the statement, gives the observation a GUID string when UniqueId is blank,
 * and then builds parameters that link the row to its Parent's UniqueId and to the Transaction
 * found on the parent's own Parent. That makes a two-level chain of non-null parents a
 * precondition of Insert.
 */
namespace Galvelin.Connect.Services.Obtatia.Repositories.Database
{
    using System;
    using System.Collections.Generic;
    using Galvelin.Common.Entities;
    using Galvelin.Connect.Obtatia;
    using Galvelin.Connect.Services.Obtatia.Extensions;
    using Galvelin.Connect.Services.Repositories.Database;

    /// <summary>
    /// A database repository in charge of managing persistence for a OBTATIA Observation entity
    /// </summary>
    [Obsolete("ObservationRepository is obsolete and not used anymore")]
    public class ObservationRepository : EntityRepositoryBase, IEntityRepository<ObtatiaObservation>
    {
        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Insert(T)"/>
        /// </summary>
        /// <param name="observation">A OBTATIA observation</param>
        public void Insert(ObtatiaObservation observation)
        {
            // A null observation is rejected before the infrastructure check.
            if (observation == null)
            {
                throw new ArgumentNullException("observation");
            }

            // DbInfrastructure comes from EntityRepositoryBase and must be assigned before Insert.
            if (this.DbInfrastructure == null)
            {
                throw new NullReferenceException("DbInfrastructure may not be null.");
            }

            // CheckSqlStatementParameters gets the local by ref and may replace it; the replaced
            // string is what CudOperation runs.
            string insertObservationSql = Galvelin.Connect.Services.Repositories.Database.SqlStatements.InsertObservationSql;
            base.CheckSqlStatementParameters(ref insertObservationSql);

            // We only insert the new permanent unique id
            if (String.IsNullOrWhiteSpace(observation.UniqueId))
            {
                // The id is set before the parameters are built, since the first parameter reads
                // it, and stays on the caller's object afterwards.
                observation.UniqueId = Guid.NewGuid().ToString();
            }

            var parameters = this.CreateParameters(observation);
            // Exceptions from CudOperation are not caught here.
            this.DbInfrastructure.CudOperation(insertObservationSql, parameters);
        }

        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Update(T)"/>
        /// </summary>
        /// <param name="entity">A OBTATIA Observation</param>
        public void Update(ObtatiaObservation entity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Delete(T)"/>
        /// </summary>
        /// <param name="entity">A OBTATIA Observation</param>
        public void Delete(ObtatiaObservation entity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Private handler that returns a collection of database query parameters for a given Obtatia observation object
        /// </summary>
        /// <param name="observation">A OBTATIA Observation</param>
        /// <returns>A collection of database query parameters</returns>
        private IEnumerable<QueryParameter<System.Data.SqlDbType, object>> CreateParameters(ObtatiaObservation observation)
        {
            var sqlParameters = new List<QueryParameter<System.Data.SqlDbType, object>>();
            // The observation's UniqueId, non-blank by this point when called from Insert.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("observationuniqueid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = observation.UniqueId
            });
            // The observation type is sent as NVarChar text from the
            // ToObtatiaObservationTypeAsString extension.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("observationtype"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = observation.Type.Value.ToObtatiaObservationTypeAsString()
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("observationcode"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = observation.Code.Value
            });
            // observation.Value.Value reads the inner Value of the observation's Value property;
            // it and ValueType are both sent as NVarChar parameters.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("observationvalue"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = observation.Value.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("observationvaluetype"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = observation.ValueType.Value
            });
            // The parent's UniqueId is read as it stands, so the parent should already have its
            // id.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("observationactivityuniqueid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = observation.Parent.UniqueId
            });
            // The header id is two levels up, through Parent.Parent.Transaction; a null Parent,
            // grandparent or Transaction throws NullReferenceException here.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("observationheaderuniqueid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = observation.Parent.Parent.Transaction.UniqueId
            });
            // Upload date is the local machine time when the parameters are built.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("observationuploaddate"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.DateTime,
                Value = DateTime.Now
            });

            // With no conditional additions, the list always holds eight parameters in this order.
            return sqlParameters;
        }
    }
}
