/*
 * Base for repositories that holds the shared database infrastructure and a command timeout
 * constant of 300.
 */
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Submission.PRIROTIA.Services.Repositories
{
    public class BaseRepository
    {
        protected readonly IDbInfrastructure DbInfrastructure;
        protected const int COMMAND_TIMEOUT = 300;

        /// <summary>
        /// Runs once, before the type is first used, so the mappings exist before any derived
        /// repository issues a query.
        /// </summary>
        static BaseRepository()
        {
            // Dapper reads the entities' [Column] names through these maps.
            Mappings.Dapper.TypeMapper.Initialize(typeof(Entities.Claim).Namespace);
        }
        
        public BaseRepository(IDbInfrastructure dbInfrastructure)
        {
            DbInfrastructure = dbInfrastructure;
        }
    }
}
