using Falcon.Services.Contracts;
using Galvelin.Common.Repositories.Db;

namespace Falcon.Services
{
    /// <summary>
    /// Each Create call returns a new unit of work, which starts its own transaction on the shared
    /// infrastructure.
    /// </summary>
    internal class CodesHistoryUnitOfWorkFactory : ICodesHistoryUnitOfWorkFactory
    {
        #region private properties

        private readonly IDbInfrastructure _dbInfrastructure;

        #endregion

        #region ctor

        /// <summary>
        /// Codes History Unit Of Work Factory constructor.
        /// </summary>
        /// <param name="dbInfrastructure">The db infrastructure.</param>
        public CodesHistoryUnitOfWorkFactory(IDbInfrastructure dbInfrastructure)
        {
            _dbInfrastructure = dbInfrastructure;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Creates the CodesHistoryUnitOfWork
        /// </summary>
        /// <returns>The ICodesHistoryUnitOfWork</returns>
        public ICodesHistoryUnitOfWork Create()
        {
            return new CodesHistoryUnitOfWork(_dbInfrastructure);
        }

        #endregion
    }
}
