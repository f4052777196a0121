/*
 * Wraps one database transaction: the constructor starts it, Commit commits it, and Dispose rolls
 * it back unless Commit succeeded, so a using block undoes any work it did not commit.
 */
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.UnitOfWork
{
    public class DbInfrastructureUnitOfWork : IUnitOfWork
    {
        public DbInfrastructureUnitOfWork(IDbInfrastructure dbInfrastructure)
        {
            _dbInfrastructure = dbInfrastructure;
            _dbInfrastructure.StartTransaction();
        }

        public void Commit()
        {
            _dbInfrastructure.CommitTransaction();
            // The flag is set only after CommitTransaction returns, so a failed commit still gets
            // rolled back in Dispose.
            _wasCommitted = true;
        }

        public void Dispose()
        {
            if (!_wasCommitted)
            {
                _dbInfrastructure.RollBackTransaction();
            }
        }

        private readonly IDbInfrastructure _dbInfrastructure;
        private bool _wasCommitted;
    }
}
