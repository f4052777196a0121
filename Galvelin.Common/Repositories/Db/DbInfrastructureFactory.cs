using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;

namespace Galvelin.Common.Repositories.Db
{
    public static class DbInfrastructureFactory
    {
        /// <summary>
        ///     Utility singleton instance
        /// </summary>
        private static readonly DbInfrastructureManager _dbInfrastructureManager = new DbInfrastructureManager();
        /// <summary>
        ///     Creates instance of requested database service class.
        /// </summary>
        /// <param name="databaseType">Type of database to work with.</param>
        public static IDbInfrastructure Create(DatabaseType databaseType)
        {
            // Returns null when no loaded infrastructure has the requested type; each call gets a
            // new instance from the manager.
            return _dbInfrastructureManager.GetAllDbInfrastructures().FirstOrDefault(x => x.DatabaseType == databaseType);
        }
    }
}
