using Falcon.FalconWebService;
using Falcon.Services.Contracts;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;
using Galvelin.Common.UnitOfWork;

namespace Falcon.Services
{
    /// <summary>
    /// Codes update strategy. Not thread-safe.
    /// </summary>
    /// <typeparam name="TEntity">The type of the code entity.</typeparam>
    internal class CodesUpdateStrategy<TEntity> : BaseCodesUpdateStrategy<TEntity> where TEntity : BaseCode
    {
        #region Public methods
        /// <summary>
        /// Initializes an instance of the <seealso cref="CodesUpdateStrategy{TEntity}" /> class.
        /// </summary>
        /// <param name="codesRepository"></param>
        /// <param name="protobufService"></param>
        /// <param name="unitOfWorkFactory"></param>
        public CodesUpdateStrategy(ICodesRepository<TEntity> codesRepository,
            IProtobufService<TEntity> protobufService, IUnitOfWorkFactory unitOfWorkFactory)
            : base(codesRepository, protobufService, unitOfWorkFactory)
        { }
        #endregion
    }
}
