/*
 * Callers get each unit of work from its factory, reach the fixed repositories as properties and
 * the per-code-type ones through generic getters keyed by the code record type, then call Save and
 * dispose the unit.
 */
using System;
using Falcon.Services.Repositories.Contracts;

namespace Falcon.Services.Contracts
{
    /// <summary>
    /// The repositories of the codes-history database in one transaction, committed by Save.
    /// </summary>
    internal interface ICodesHistoryUnitOfWork : IDisposable
    {
        ICodingFileRepository CodingFileRepository { get; }

        IActualCodesRepository<TEntity> GetActualCodesRepository<TEntity>() where TEntity : BaseCode;

        ICodeUpdateRepository<TEntity> GetCodeUpdateRepository<TEntity>() where TEntity : BaseCode;

        ICodingFileUpdateHistoryRepository CodingFileUpdateHistoryRepository { get; }

        ISubscribersRepository SubscribersRepository { get; }

        IUpdateSessionRepository UpdateSessionRepository { get; }

        void Save();
    }

    internal interface ICodesHistoryUnitOfWorkFactory
    {
        ICodesHistoryUnitOfWork Create();
    }
}
