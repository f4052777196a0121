/*
 * Hands out units of work, each of which starts a new transaction on the one infrastructure
 * instance given to the constructor.
 */
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.UnitOfWork
{
    public class DbInfrastructureUnitOfWorkFactory : IUnitOfWorkFactory
    {
        /// <summary>
        /// Every unit of work created by this factory shares this instance.
        /// </summary>
        private readonly IDbInfrastructure _dbInfrastructure;

        public DbInfrastructureUnitOfWorkFactory(IDbInfrastructure dbInfrastructure)
        {
            _dbInfrastructure = dbInfrastructure;
        }

        public IUnitOfWork Create()
        {
            return new DbInfrastructureUnitOfWork(_dbInfrastructure);
        }
    }
}
