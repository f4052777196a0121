/*
 * Persists an encounter as one database row by handing an insert statement and typed parameters to
 * the inherited DbInfrastructure. Insert checks its argument and the infrastructure, lets the base
 * class check the statement, assigns a GUID string when UniqueId is blank, and then builds the
 * parameters, which link the row to its Parent's UniqueId and the Parent's Transaction.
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
    /// A database repository in charge of managing persistence for a OBTATIA Encounter entity
    /// </summary>
    [Obsolete("EncounterRepository is obsolete and not used anymore")]
    public class EncounterRepository : EntityRepositoryBase, IEntityRepository<ObtatiaEncounter>
    {
        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Insert(T)"/>
        /// </summary>
        /// <param name="encounter">A OBTATIA Encounter</param>
        public void Insert(ObtatiaEncounter encounter)
        {
            // The null argument is reported before the infrastructure is checked.
            if (encounter == null)
            {
                throw new ArgumentNullException("encounter");
            }

            if (this.DbInfrastructure == null)
            {
                throw new NullReferenceException("DbInfrastructure may not be null.");
            }

            // CheckSqlStatementParameters may replace this local through ref; the result is what
            // gets executed.
            string insertEncounterSql = SqlStatements.InsertEncounterSql;
            base.CheckSqlStatementParameters(ref insertEncounterSql);

            // We only insert the new permanent unique id
            if (String.IsNullOrWhiteSpace(encounter.UniqueId))
            {
                // The UniqueId must be set before CreateParameters runs, because the first
                // parameter reads it; the new value also stays on the caller's object.
                encounter.UniqueId = Guid.NewGuid().ToString();
            }

            var parameters = this.CreateParameters(encounter);
            // Errors from CudOperation propagate to the caller.
            this.DbInfrastructure.CudOperation(insertEncounterSql, parameters);
        }

        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Update(T)"/>
        /// </summary>
        /// <param name="entity">A OBTATIA Encounter</param>
        public void Update(ObtatiaEncounter entity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Delete(T)"/>
        /// </summary>
        /// <param name="entity">A OBTATIA Encounter</param>
        public void Delete(ObtatiaEncounter entity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Private handler that returns a collection of database query parameters for a given Obtatia encounter object
        /// </summary>
        /// <param name="encounter">A OBTATIA Encounter</param>
        /// <returns>A collection of database query parameters</returns>
        private IEnumerable<QueryParameter<System.Data.SqlDbType, object>> CreateParameters(ObtatiaEncounter encounter)
        {
            // Values are read without null checks, so the encounter's Parent and
            // Parent.Transaction must be non-null.
            var sqlParameters = new List<QueryParameter<System.Data.SqlDbType, object>>();
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("encounteruniqueid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = encounter.UniqueId
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("encounterfacilityid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = encounter.FacilityId.Value
            });
            // The encounter type is cast to int and sent as an Int, not as text.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("encountertype"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.Int,
                Value = (int)encounter.Type.Value
            });
            // The parent's UniqueId is read as it stands, so the parent should already have had
            // its id assigned by its own insert.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("encounterauthorizationuniqueid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = encounter.Parent.UniqueId
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("encounterheaderuniqueid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = encounter.Parent.Transaction.UniqueId
            });
            // Upload date is the local machine time when the parameters are built.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("encounteruploaddate"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.DateTime,
                Value = DateTime.Now
            });

            // The list always holds the same six parameters, as nothing is added conditionally.
            return sqlParameters;
        }
    }
}
