/*
 * Builds a database infrastructure of the right kind from stored connection details and
 * initializes it with their connection string.
 */
using Galvelin.Common.Entities;
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.Templates
{
    public static class DbConnectionDetailsExtensions
    {
        public static IDbInfrastructure ToDbInfrastructure(this DbConnectionDetails dbConnectionDetails)
        {
            // Missing details give a null infrastructure, not an exception.
            if (dbConnectionDetails == null)
                return null;

            var result = DbInfrastructureFactory.Create(dbConnectionDetails.DatabaseType);
            result.Initialize(dbConnectionDetails.ConnectionString, 30);
            return result;
        }
    }
}
