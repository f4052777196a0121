/*
 * Wraps one database transaction around a set of repositories that all share the same
 * IDbInfrastructure. The constructor opens the transaction at once, each repository is built only
 * on first access and then reused for the life of the instance, and Save commits. The expected
 * order is create, use the repositories, call Save, then dispose; disposing without a prior Save
 * rolls the transaction back, so everything done through the repositories is discarded.
 */
using System;
using System.Collections.Concurrent;
using Falcon.Services.Contracts;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Repositories.Db;

namespace Falcon.Services
{
    internal class CodesHistoryUnitOfWork : ICodesHistoryUnitOfWork
    {
        #region private properties

        private readonly IDbInfrastructure _dbInfrastructure;

        private readonly Lazy<ICodingFileRepository> _codingFileRepository;

        private readonly Lazy<ICodingFileUpdateHistoryRepository> _updateHistoryRepository;

        /// <summary>
        /// One repository per entity type, keyed by typeof(TEntity); the inner Lazy defers building
        /// the repository until its Value is first read.
        /// </summary>
        private readonly Lazy<ConcurrentDictionary<Type, Lazy<object>>> _actualCodesRepositories;

        private readonly Lazy<ConcurrentDictionary<Type, Lazy<object>>> _codeUpdateRepositories;

        private readonly Lazy<ISubscribersRepository> _subscribersRepository;

        private readonly Lazy<IUpdateSessionRepository> _updateSessionRepository;

        /// <summary>
        /// Set only by Save; Dispose reads it to decide whether to roll back.
        /// </summary>
        private bool _wasCommitted;

        #endregion

        #region ctor

        public CodesHistoryUnitOfWork(IDbInfrastructure dbInfrastructure)
        {
            _dbInfrastructure = dbInfrastructure;
            // The transaction starts before any repository exists, so every repository built later
            // through the Lazy fields works inside it.
            _dbInfrastructure.StartTransaction();

            _codingFileRepository = new Lazy<ICodingFileRepository>(() => new CodingFileRepository(_dbInfrastructure));

            _actualCodesRepositories =
                new Lazy<ConcurrentDictionary<Type, Lazy<Object>>>(() => new ConcurrentDictionary<Type, Lazy<Object>>());

            _codeUpdateRepositories =
                new Lazy<ConcurrentDictionary<Type, Lazy<object>>>(() => new ConcurrentDictionary<Type, Lazy<object>>());

            _updateHistoryRepository =
                new Lazy<ICodingFileUpdateHistoryRepository>(() => new CodingFileUpdateHistoryRepository(_dbInfrastructure));

            _subscribersRepository =
                new Lazy<ISubscribersRepository>(() => new SubscribersRepository(_dbInfrastructure));

            _updateSessionRepository =
                new Lazy<IUpdateSessionRepository>(() => new UpdateSessionRepository(_dbInfrastructure));
        }

        #endregion

        #region public properties

        public ICodingFileRepository CodingFileRepository => _codingFileRepository.Value;        

        public IActualCodesRepository<TEntity> GetActualCodesRepository<TEntity>() where TEntity : BaseCode
        {
            // GetOrAdd keeps the first Lazy stored for the type; a Lazy built on a later or racing
            // call is dropped without its Value being read, so at most one repository per type is
            // created. The cast holds because the entry for typeof(TEntity) is only ever filled
            // with a repository of that same TEntity.
            return (IActualCodesRepository<TEntity>)_actualCodesRepositories.Value.GetOrAdd(
                typeof(TEntity),
                new Lazy<Object>(() => new ActualCodesRepository<TEntity>(_dbInfrastructure, new ProtobufService<TEntity>()))).Value;
        }

        public ICodeUpdateRepository<TEntity> GetCodeUpdateRepository<TEntity>() where TEntity : BaseCode
        {
            return (ICodeUpdateRepository<TEntity>)_codeUpdateRepositories.Value.GetOrAdd(
                typeof(TEntity), 
                new Lazy<object>(() => new CodeUpdateRepository<TEntity>(_dbInfrastructure, new ProtobufService<TEntity>()))).Value;
        }

        public ICodingFileUpdateHistoryRepository CodingFileUpdateHistoryRepository => _updateHistoryRepository.Value;

        public ISubscribersRepository SubscribersRepository => _subscribersRepository.Value;

        public IUpdateSessionRepository UpdateSessionRepository => _updateSessionRepository.Value;

        #endregion

        #region public methods

        public void Save()
        {
            // If the commit throws, the flag stays false and Dispose still attempts a rollback.
            _dbInfrastructure.CommitTransaction();
            _wasCommitted = true;
        }

        #endregion

        public void Dispose()
        {
            if (_wasCommitted == false)
            {
                _dbInfrastructure.RollBackTransaction();
            }
        }
    }
}
