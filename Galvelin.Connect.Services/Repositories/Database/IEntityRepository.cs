/*
 * Obsolete contract for inserting, updating and deleting TransactionObjectBase entities through a
 * settable DbInfrastructure. The in modifier lets a repository for a base entity type serve a
 * derived one.
 */
using Galvelin.Common.Repositories.Db;
using System;
using Galvelin.Common.Services;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services.Repositories.Database
{
    /// <summary>
    /// Depcriated. NOT USED ANYMORE.
    /// </summary>
    [Obsolete("IEntityRepository is obsolete and not used anymore.")]
    public interface IEntityRepository<in TEntity> where TEntity : TransactionObjectBase
    {
        IDbInfrastructure DbInfrastructure { get; set; }

        void Insert(TEntity entity);

        void Update(TEntity entity);

        void Delete(TEntity entity);
    }
}
