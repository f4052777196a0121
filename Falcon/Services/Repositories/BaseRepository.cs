/*
 * Base for repositories that share one IDbInfrastructure, with a helper that reads a single count.
 */
namespace Falcon.Services.Repositories
{
    using System.Data;

    using Galvelin.Common.Repositories.Db;

    public class BaseRepository
    {
        protected readonly IDbInfrastructure DbInfrastructure;

        public BaseRepository(IDbInfrastructure dbInfrastructure)
        {
            DbInfrastructure = dbInfrastructure;
        }

        /// <summary>
        /// Returns 0 when the reader has no row, otherwise the first column cast to int.
        /// </summary>
        protected int GetCountValue(IDataReader reader)
        {
            if (!reader.Read())
            {
                return 0;
            }

            return (int)reader[0];
        }
    }
}
