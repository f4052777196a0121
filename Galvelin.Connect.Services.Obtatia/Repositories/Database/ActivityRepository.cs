/*
 * Persists one activity as a database row by sending an insert statement and a list of typed
 * parameters to the DbInfrastructure inherited from EntityRepositoryBase. Insert checks its
 * argument and the infrastructure, has the base class check the SQL text, gives the activity a new
 * GUID string when it has no UniqueId, and then builds the parameters from the activity. The
 * parameter builder reads the activity's Parent and that parent's Transaction to link the row to
 * its owner and header, so both must be set before Insert is called.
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
    /// A database repository in charge of managing persistence for a OBTATIA Activity entity
    /// </summary>
    [Obsolete("ActivityRepository is obsolete and not used anymore")]
    public class ActivityRepository : EntityRepositoryBase, IEntityRepository<ObtatiaActivity>
    {
        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Insert(T)"/>
        /// </summary>
        /// <param name="activity">A OBTATIA Activity</param>
        public void Insert(ObtatiaActivity activity)
        {
            // The argument is checked before the infrastructure, so a null activity is reported as
            // ArgumentNullException even when DbInfrastructure is also missing.
            if (activity == null)
            {
                throw new ArgumentNullException("activity");
            }

            // DbInfrastructure is not declared here and comes from EntityRepositoryBase; it must
            // be assigned before Insert, because the statement is executed through it.
            if (this.DbInfrastructure == null)
            {
                throw new NullReferenceException("DbInfrastructure may not be null.");
            }

            // The statement is read into a local so it can be passed by ref:
            // CheckSqlStatementParameters may replace the local string, and that result is what
            // CudOperation runs, while SqlStatements.InsertActivitySql itself is left unchanged.
            string insertActivitySql = SqlStatements.InsertActivitySql;
            base.CheckSqlStatementParameters(ref insertActivitySql);

            // We only insert the new permanent unique id
            if (String.IsNullOrWhiteSpace(activity.UniqueId))
            {
                // The id is written onto the caller's object before the parameters are built,
                // because the first parameter reads activity.UniqueId, and the caller can read the
                // new id afterwards. A non-blank id is kept, so inserting the same object twice
                // sends the same id both times.
                activity.UniqueId = Guid.NewGuid().ToString();
            }

            var parameters = this.CreateParameters(activity);
            // Failures raised by CudOperation are not caught here and reach the caller, by which
            // time a missing UniqueId has already been assigned on the activity.
            this.DbInfrastructure.CudOperation(insertActivitySql, parameters);
        }

        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Update(T)"/>
        /// </summary>
        /// <param name="entity">A OBTATIA Activity</param>
        public void Update(ObtatiaActivity entity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Delete(T)"/>
        /// </summary>
        /// <param name="entity">A OBTATIA Activity</param>
        public void Delete(ObtatiaActivity entity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Private handler that returns a collection of database query parameters for a given Obtatia activity object
        /// </summary>
        /// <param name="activity">A OBTATIA Activity</param>
        /// <returns>A collection of database query parameters</returns>
        private IEnumerable<QueryParameter<System.Data.SqlDbType, object>> CreateParameters(ObtatiaActivity activity)
        {
            // Builds one Input parameter per column, each name made from a fixed lowercase key by
            // CreateDatabaseParameterName. Values are read from the activity's properties with no
            // null checks, so the activity, its Parent and Parent.Transaction must all be
            // non-null.
            var sqlParameters = new List<QueryParameter<System.Data.SqlDbType, object>>();
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activityuniqueid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = activity.UniqueId
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activityid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = activity.Id.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activitystart"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.DateTime,
                Value = activity.Start.Value
            });
            // The activity type is cast to int and sent as an Int, unlike the frequency type
            // further down, which is sent as NVarChar text.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activitytype"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.Int,
                Value = (int)activity.Type.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activitycode"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = activity.Code.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activityquantity"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.Decimal,
                Value = activity.Quantity.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activityduration"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.Decimal,
                Value = activity.Duration.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activityrefills"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.Decimal,
                Value = activity.Refills.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activityrouteofadministration"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = activity.RouteOfAdministration.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activityinstructions"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = activity.Instructions.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activityunitperfrequency"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.Decimal,
                Value = activity.UnitPerFrequency.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activityfrequencyvalue"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.Decimal,
                Value = activity.FrequencyValue.Value
            });
            // The ToFrequencyTypeAsString extension turns the frequency type into the text stored
            // in this NVarChar parameter.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activityfrequencytype"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = activity.FrequencyType.Value.ToFrequencyTypeAsString()
            });
            // The parent's UniqueId is read as it stands when this runs, so a parent whose own
            // insert has not yet assigned an id passes whatever it holds.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activityauthorizationuniqueid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = activity.Parent.UniqueId
            });
            // The header id is two steps away, on the parent's Transaction.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activityheaderuniqueid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = activity.Parent.Transaction.UniqueId
            });
            // The upload date is the local machine time when the parameters are built, not a value
            // taken from the activity.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("activityuploaddate"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.DateTime,
                Value = DateTime.Now
            });

            // When it returns, the list always holds the same sixteen parameters in the same
            // order, since no branch adds or skips any.
            return sqlParameters;
        }
    }
}
