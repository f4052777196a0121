namespace Galvelin.Connect.Services.Obtatia.Repositories.Database
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Galvelin.Common.Entities;
    using Galvelin.Connect.Obtatia;
    using Galvelin.Connect.Services.Obtatia.Extensions;
    using Galvelin.Connect.Services.Repositories.Database;

    /// <summary>
    /// A database repository in charge of managing persistence for a OBTATIA Diagnosis entity
    /// </summary>
    [Obsolete("DiagnosisRepository is obsolete and not used anymore")]
    public class DiagnosisRepository : EntityRepositoryBase, IEntityRepository<ObtatiaDiagnosis>
    {
        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Insert(T)"/>
        /// </summary>
        /// <param name="diagnosis">A OBTATIA Diagnosis</param>
        public void Insert(ObtatiaDiagnosis diagnosis)
        {
            // A null diagnosis is rejected before a unique id is assigned.
            if (diagnosis == null)
            {
                throw new ArgumentNullException("diagnosis");
            }

            if (this.DbInfrastructure == null)
            {
                throw new NullReferenceException("DbInfrastructure may not be null.");
            }

            string insertDiagnosisSql = Galvelin.Connect.Services.Repositories.Database.SqlStatements.InsertDiagnosisSql;
            // The insert statement can be adjusted in place by the base check before use.
            base.CheckSqlStatementParameters(ref insertDiagnosisSql);

            // We only insert the new permanent unique id
            if (String.IsNullOrWhiteSpace(diagnosis.UniqueId))
            {
                // The generated id is written back to the caller's object, so a later Update call
                // on the same object takes the update path instead of inserting again.
                diagnosis.UniqueId = Guid.NewGuid().ToString();
            }

            var parameters = this.CreateParameters(diagnosis);
            this.DbInfrastructure.CudOperation(insertDiagnosisSql, parameters);
        }

        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Update(T)"/>
        /// </summary>
        /// <param name="entity">A OBTATIA Diagnosis</param>
        public void Update(ObtatiaDiagnosis entity)
        {
            // Null is rejected before the insert, delete or update branch is chosen.
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (this.DbInfrastructure == null)
            {
                throw new NullReferenceException("DbInfrastructure may not be null.");
            }

            string updateDiagnosis = Galvelin.Connect.Services.Repositories.Database.SqlStatements.UpdateDiagnosisSql;
            // The update statement is prepared even on the insert and delete paths, where it is
            // not used.
            base.CheckSqlStatementParameters(ref updateDiagnosis);

            // The checks run in order: no unique id means insert, then a deleted flag means
            // delete, otherwise update. An object with no id that is marked deleted is therefore
            // inserted, not deleted.
            if (String.IsNullOrWhiteSpace(entity.UniqueId))
            {
                // If the diagnosis do not have a UniqueId, then it is considered new, so we will insert it for the authorization
                // else we will update it
                this.Insert(entity);
                return;
            }
            else if (entity.IsDeleted)
            {
                // If the diagnosis has been marked deleted, then it has been removed from the authorization, and we will delete it
                // in the database
                this.Delete(entity);
                return;
            }
            else
            {
                var parameters = this.CreateParameters(entity);
                this.DbInfrastructure.CudOperation(updateDiagnosis, parameters);
            }
        }

        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Delete(T)"/>
        /// </summary>
        /// <param name="entity">A OBTATIA Diagnosis</param>
        public void Delete(ObtatiaDiagnosis entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (this.DbInfrastructure == null)
            {
                throw new NullReferenceException("DbInfrastructure may not be null.");
            }

            // Single quotes are doubled because the id is formatted straight into the statement
            // text. For example, ab'c becomes ab''c. A null id gives a null format argument, which
            // String.Format renders as an empty value.
            string uniqueId = entity.UniqueId == null ? null : entity.UniqueId.Replace("'", "''");
            string deleteDiagnosis = String.Format(Galvelin.Connect.Services.Repositories.Database.SqlStatements.DeleteDiagnosisSql, uniqueId);
            // No parameters are passed, because the id is already part of the statement text.
            this.DbInfrastructure.CudOperation(deleteDiagnosis, null);
        }

        /// <summary>
        /// Private handler that returns a collection of database query parameters for a given diagnosis object
        /// </summary>
        /// <param name="diagnosis">A OBTATIA Diagnosis</param>
        /// <returns>A collection of database query parameters</returns>
        private IEnumerable<QueryParameter<System.Data.SqlDbType, object>> CreateParameters(ObtatiaDiagnosis diagnosis)
        {
            var sqlParameters = new List<QueryParameter<System.Data.SqlDbType, object>>();
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("diagnosisuniqueid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = diagnosis.UniqueId
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("diagnosistype"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = diagnosis.Type.Value.ToObtatiaDiagnosisTypeAsString()
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("diagnosiscode"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = diagnosis.Code.Value
            });
            // Only when the diagnosis has a parent with a transaction can the claim and header unique ids be passed on
            if (diagnosis.Parent?.Transaction != null)
            {
                sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
                {
                    Name = base.CreateDatabaseParameterName("diagnosisclaimuniqueid"),
                    Direction = System.Data.ParameterDirection.Input,
                    Type = System.Data.SqlDbType.NVarChar,
                    Value = diagnosis.Parent.UniqueId
                });
                sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
                {
                    Name = base.CreateDatabaseParameterName("diagnosisheaderuniqueid"),
                    Direction = System.Data.ParameterDirection.Input,
                    Type = System.Data.SqlDbType.NVarChar,
                    Value = diagnosis.Parent.Transaction.UniqueId
                });
            }
            // The upload date is local time, taken when the parameters are built, on every insert
            // and update.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("diagnosisuploaddate"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.DateTime,
                Value = DateTime.Now
            });

            return sqlParameters;
        }
    }
}
