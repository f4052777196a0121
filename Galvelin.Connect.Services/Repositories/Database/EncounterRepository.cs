/*
 * Stores encounters through the inherited DbInfrastructure. Insert and Update validate their
 * input, take a statement from SqlStatements, pass it through CheckSqlStatementParameters and
 * execute it with CudOperation, using the list from CreateParameters. Delete always throws
 * NotSupportedException. Update hands an encounter with no unique id to Insert, which writes a new
 * GUID onto the entity before the parameters are built. CreateParameters accepts a missing claim
 * or transaction and sends null for undefined start and end types, so an encounter can be saved
 * before it is linked to a claim.
 */
namespace Galvelin.Connect.Services.Repositories.Database
{
	using System;
    using System.Collections.Generic;
    using System.Data;

    using Galvelin.Common.Entities;

    /// <summary>
    /// The encounter repository class.
    /// </summary>
    [Obsolete("EncounterRepository is obsolete and not used anymore.")]
    public class EncounterRepository : EntityRepositoryBase, IEntityRepository<DohEncounter>
    {
        /// <summary>
        /// The insert.
        /// </summary>
        /// <param name="encounter">
        /// The encounter.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If the <paramref name="encounter"/> is null.
        /// </exception>
        /// <exception cref="NullReferenceException">
        /// Thrown when the Database Infrastructure is null.
        /// </exception>
        public void Insert(DohEncounter encounter)
        {
            // The argument is checked first, so a null encounter reports ArgumentNullException
            // even without an infrastructure.
            if (encounter == null)
            {
                throw new ArgumentNullException("encounter");
            }

            // DbInfrastructure comes from the base class and is required to execute anything, so
            // the method stops here with NullReferenceException when it is missing.
            if (this.DbInfrastructure == null)
            {
                throw new NullReferenceException(ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);
            }

            var sql = SqlStatements.InsertEncounterSql;
            // sql is passed by reference, so the statement executed is whatever
            // CheckSqlStatementParameters leaves in the variable.
            CheckSqlStatementParameters(ref sql);

            // Any whitespace-only id is replaced too. The new GUID is written back onto the
            // caller's encounter before CreateParameters reads it as the first parameter.
            if (string.IsNullOrWhiteSpace(encounter.UniqueId))
            {
                encounter.UniqueId = Guid.NewGuid().ToString();
            }

            var parameters = this.CreateParameters(encounter);
            this.DbInfrastructure.CudOperation(sql, parameters);
        }

        /// <summary>
        /// Updates encounter in the database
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
        public void Update(DohEncounter entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (this.DbInfrastructure == null)
            {
                throw new NullReferenceException(ERROR_MESSAGE_TRANSACTION_CONTEXT_MAY_NOT_BE_NULL);
            }

            // A blank id means the encounter was never stored, so Insert runs instead and Update
            // can also serve new encounters. Unlike the activity repository, there is no branch
            // for a deleted flag.
            if (string.IsNullOrWhiteSpace(entity.UniqueId))
            {
                this.Insert(entity);
                return;
            }

            // Update reuses CreateParameters, so the update statement gets the same parameter
            // names as the insert, including a new upload date.
            var sql = SqlStatements.UpdateEncounterSql;
            CheckSqlStatementParameters(ref sql);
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
        public void Delete(DohEncounter entity)
        {
            // Always throws, so encounters cannot be removed through this repository.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The create parameters.
        /// </summary>
        /// <param name="encounter">
        /// The encounter.
        /// </param>
        /// <returns>
        /// The collection of query parameters.
        /// </returns>
        private IEnumerable<QueryParameter<SqlDbType, object>> CreateParameters(DohEncounter encounter)
        {
            // Builds twelve to fourteen input parameters in a fixed order. Eleven come from the
            // encounter's own fields, a claim id and a header id follow when those links are
            // present, and the upload date comes last.
            var parameters = new List<QueryParameter<SqlDbType, object>>();

            var encounterUniqueIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("encounteruniqueid"),
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.NVarChar, 
                Value = encounter.UniqueId
            };
            parameters.Add(encounterUniqueIdQueryParameter);

            var encounterFacilityIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("encounterfacilityid"),
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.NVarChar, 
                Value = encounter.FacilityId.Value
            };
            parameters.Add(encounterFacilityIdQueryParameter);

            // The encounter type is sent as its integer enum value. Unlike the start and end types
            // it has no Undefined mapping, so whatever value it holds is stored.
            var encounterTypeQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("encountertype"),
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.Int, 
                Value = (int)encounter.Type.Value
            };
            parameters.Add(encounterTypeQueryParameter);

            var encounterPatientIdQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("encounterpatientid"), 
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.NVarChar, 
                Value = encounter.PatientId.Value
            };
            parameters.Add(encounterPatientIdQueryParameter);

            var encounterEligibilityIdPayerQueryPayameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("encountereligibilityidpayer"),
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.NVarChar, 
                Value = encounter.EligibilityIdPayer.Value
            };
            parameters.Add(encounterEligibilityIdPayerQueryPayameter);

            var eventStartQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("encounterstart"),
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.DateTime, 
                Value = encounter.Start.Value
            };
            parameters.Add(eventStartQueryParameter);

            var eventEndQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("encounterend"),
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.DateTime, 
                Value = encounter.End.Value
            };
            parameters.Add(eventEndQueryParameter);

            // An Undefined start type becomes a null int?, which boxes to a null object, so the
            // column gets no value instead of the enum's number. Any other start type is sent as
            // its integer.
            var eventStartTypeQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("encounterstarttype"),
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.Int, 
                Value = encounter.StartType == DohEncounterStartTypeEnum.Undefined ? (int?)null : (int)encounter.StartType.Value
            };
            parameters.Add(eventStartTypeQueryParameter);

            // The end type follows the same rule, compared against EncounterEndTypeEnum.Undefined.
            var eventEndTypeQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("encounterendtype"),
                Direction = ParameterDirection.Input,
                Type = SqlDbType.Int,
                Value = encounter.EndType == EncounterEndTypeEnum.Undefined ? (int?)null : (int)encounter.EndType.Value
            };
            parameters.Add(eventEndTypeQueryParameter);

            var transferSourceQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("encountertransfersource"),
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.NVarChar, 
                Value = encounter.TransferSource.Value
            };
            parameters.Add(transferSourceQueryParameter);

            var transferDestinationQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("encountertransferdestination"), 
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.NVarChar, 
                Value = encounter.TransferDestination.Value
            };
            parameters.Add(transferDestinationQueryParameter);

            // The claim link is added only when a parent claim exists and has a non-empty id;
            // otherwise neither the claim nor the header parameter is sent. IsNullOrEmpty is used
            // here, so a whitespace-only id still counts as present.
            if ((encounter.Parent != null) && !string.IsNullOrEmpty(encounter.Parent.UniqueId))
            {
                var encounterClaimUniqueIdQueryParameter = new QueryParameter<SqlDbType, object>
                {
                    Name = CreateDatabaseParameterName("encounterclaimuniqueid"),
                    Direction = ParameterDirection.Input,
                    Type = SqlDbType.NVarChar,
                    Value = encounter.Parent.UniqueId
                };
                parameters.Add(encounterClaimUniqueIdQueryParameter);

                // The header id is nested under the claim check, so it can only be sent together
                // with a claim id, and only when the claim's transaction has a non-empty unique
                // id.
                if ((encounter.Parent.Transaction != null) && !string.IsNullOrEmpty(encounter.Parent.Transaction.UniqueId))
                {
                    var encounterHeaderUniqueIdQueryParameter = new QueryParameter<SqlDbType, object>
                    {
                        Name = CreateDatabaseParameterName("encounterheaderuniqueid"),
                        Direction = ParameterDirection.Input,
                        Type = SqlDbType.NVarChar,
                        Value = encounter.Parent.Transaction.UniqueId
                    };
                    parameters.Add(encounterHeaderUniqueIdQueryParameter);
                }
            }

            // The upload date is the local time when the parameters are built, and it is always
            // last in the list, whichever optional links were added.
            var uploadDateQueryParameter = new QueryParameter<SqlDbType, object>
            {
                Name = CreateDatabaseParameterName("encounteruploaddate"), 
                Direction = ParameterDirection.Input, 
                Type = SqlDbType.DateTime, 
                Value = DateTime.Now
            };
            parameters.Add(uploadDateQueryParameter);

            return parameters;
        }
    }
}
