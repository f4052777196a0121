/*
 * Persists an authorization as one database row by sending an insert statement and a list of typed
 * parameters to the inherited DbInfrastructure. Insert checks its argument and the infrastructure,
 * has the base class check the statement, assigns a GUID string as UniqueId when there is none,
 * and then builds the parameters from the authorization and its Member. Unlike the activity,
 * encounter and observation repositories, which reach the transaction through Parent, the header
 * id here is read from the authorization's own Transaction.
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
    /// A database repository in charge of managing persistence for a OBTATIA authorization entity
    /// </summary>
    [Obsolete("AuthorizationRepository is obsolete and not used anymore")]
    public class AuthorizationRepository : EntityRepositoryBase, IEntityRepository<ObtatiaRootObject>
    {
        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Insert(T)"/>
        /// </summary>
        /// <param name="authorization">A OBTATIA authorization that has been validated against the schema</param>
        public void Insert(ObtatiaRootObject authorization)
        {
            // A null authorization is rejected before the infrastructure is checked.
            if (authorization == null)
            {
                throw new ArgumentNullException("authorization");
            }

            // DbInfrastructure comes from EntityRepositoryBase and must be assigned before Insert
            // is called.
            if (this.DbInfrastructure == null)
            {
                throw new NullReferenceException("DbInfrastructure may not be null.");
            }

            // Passing the local by ref lets CheckSqlStatementParameters replace the text that is
            // run, without changing SqlStatements.InsertAuthorizationSql.
            string insertAuthorizationSql = SqlStatements.InsertAuthorizationSql;
            base.CheckSqlStatementParameters(ref insertAuthorizationSql);

            // We only insert the new permanent unique id
            if (String.IsNullOrWhiteSpace(authorization.UniqueId))
            {
                // The id is set on the passed object before CreateParameters reads it. The
                // activity and encounter repositories read their parent's UniqueId when building
                // their own parameters, so when this object is that parent, inserting it first
                // gives them an id to link to.
                authorization.UniqueId = Guid.NewGuid().ToString();
            }

            var parameters = this.CreateParameters(authorization);
            // Exceptions from CudOperation are not caught, and any UniqueId assigned above stays
            // on the object.
            this.DbInfrastructure.CudOperation(insertAuthorizationSql, parameters);
        }

        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Update(T)"/>
        /// </summary>
        /// <param name="entity">A OBTATIA authorization</param>
        public void Update(ObtatiaRootObject entity)
        {
            throw new NotImplementedException();
        }
        
        /// <summary>
        /// See interface documentation <see cref="IEntityRepository&lt;T&gt;.Delete(T)"/>
        /// </summary>
        /// <param name="entity">A OBTATIA authorization</param>
        public void Delete(ObtatiaRootObject entity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Private handler that returns a collection of database query parameters for a given authorization object
        /// </summary>
        /// <param name="authorization">A OBTATIA authorization</param>
        /// <returns>A collection of database query parameters</returns>
        private IEnumerable<QueryParameter<System.Data.SqlDbType, object>> CreateParameters(ObtatiaRootObject authorization)
        {
            // Every value is read directly, so the authorization's Member and Transaction must be
            // non-null; a null at either throws NullReferenceException partway through building
            // the list.
            var sqlParameters = new List<QueryParameter<System.Data.SqlDbType, object>>();
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("authorizationuniqueid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = authorization.UniqueId
            });
            // The prescription type is sent as NVarChar text from the ToPrescriptionTypeAsString
            // extension rather than as a number.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("authorizationtype"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = authorization.PrescriptionType.Value.ToPrescriptionTypeAsString()
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("authorizationid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar, 
                Value = authorization.Id.Value
            });
            // Five parameters come from Member (id, Emirates id number, birth date, weight and
            // email), with the payer id read from the authorization between the first two.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("memberid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = authorization.Member.Id.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("authorizationpayerid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = authorization.PayerId.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("memberemiratesidnumber"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = authorization.Member.EmiratesIdNumber.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("memberbirthdate"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.DateTime,
                Value = authorization.Member.BirthDate.Value
            });
            // Weight is sent as an Int, and birth date above as a DateTime.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("memberweight"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.Int,
                Value = authorization.Member.Weight.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("memberemail"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = authorization.Member.Email.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("authorizationclinician"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = authorization.Clinician.Value
            });
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("authorizationreferencenumber"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = authorization.ReferenceNumber.Value
            });
            // The header id is taken from the authorization's Transaction directly, not through a
            // Parent.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("authorizationheaderuniqueid"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.NVarChar,
                Value = authorization.Transaction.UniqueId
            });
            // Local machine time when the parameters are built.
            sqlParameters.Add(new QueryParameter<System.Data.SqlDbType, object>()
            {
                Name = base.CreateDatabaseParameterName("authorizationuploaddate"),
                Direction = System.Data.ParameterDirection.Input,
                Type = System.Data.SqlDbType.DateTime,
                Value = DateTime.Now
            });

            // With no branches above, the list always holds thirteen parameters in this order.
            return sqlParameters;
        }
    }
}
