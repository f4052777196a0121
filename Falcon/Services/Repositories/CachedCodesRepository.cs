/*
 * Keeps all codes of type TEntity in memory and answers lookups by code or description from that
 * copy. LoadCache fills the cache on the first lookup, and a timer later marks it stale and
 * reloads it on the timer's thread. A lock with a repeated flag check lets one thread load at a
 * time. While no dictionary is present, each lookup retries the load and then throws
 * CacheLoadException carrying the stored load error.
 */
namespace Falcon.Services.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Timers;

    using Falcon.Exceptions;
    using Falcon.Services.Repositories.Contracts;

    using Galvelin.Common.Extensions;
    using Galvelin.Common.Services;

    internal class CachedCodesRepository<TEntity> : ICodesConsumer<TEntity> where TEntity : BaseCode
    {
        protected readonly ICodesRepository<TEntity> CodesRepository;

        protected IDictionary<string, TEntity> Cache;
        protected Exception CodesException;

        private readonly Timer _timer;
        private readonly object _locker = new object();
        private bool _loadCache = true;

        /// <summary>
        /// cacheExpiryTime is in milliseconds, as System.Timers.Timer expects, so the default is 30
        /// minutes. The timer starts in the constructor, before any lookup.
        /// </summary>
        public CachedCodesRepository(ICodesRepository<TEntity> codesRepository, double cacheExpiryTime = 1800000)
        {
            this.CodesRepository = codesRepository.ThrowIfNull();

            this._timer = new Timer(cacheExpiryTime);
            this._timer.Elapsed += this.OnExperationIterationHandler;
            this._timer.Start();
        }

        public TEntity GetCode(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }

            this.LoadCache();

            // Cache is null when no load has succeeded or GetCollection returned null. A failed
            // refresh after a good load leaves the old dictionary in place.
            if (this.Cache == null)
            {
                throw new CacheLoadException(ErrorMessages.LOAD_CACHE_ERROR, this.CodesException);
            }

            TEntity val;
            // On a miss TryGetValue leaves val null, so unknown codes return null.
            this.Cache.TryGetValue(code, out val);

            return val;
        }

        public bool IsCodeValid(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return false;
            }

            this.LoadCache();

            if (this.Cache == null)
            {
                throw new CacheLoadException(ErrorMessages.LOAD_CACHE_ERROR, this.CodesException);
            }
            
            return this.Cache.ContainsKey(code);
        }

        public IList<TEntity> FindCode(string searchString)
        {
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return null;
            }

            this.LoadCache();

            if (this.Cache == null)
            {
                throw new CacheLoadException(ErrorMessages.LOAD_CACHE_ERROR, this.CodesException);
            }

            // Matches substrings without regard to case by upper-casing both sides, scanning every
            // cached value. A blank search returns null rather than an empty list.
            return this.Cache.Values.Where(x => x.Code.ToUpper().Contains(searchString.ToUpper())).ToList();
        }

        public TEntity GetCodeByDescription(string description)
        {
            if (string.IsNullOrEmpty(description))
            {
                return null;
            }

            this.LoadCache();

            if (this.Cache == null)
            {
                throw new CacheLoadException(ErrorMessages.LOAD_CACHE_ERROR, this.CodesException);
            }

            // Compares descriptions exactly and with case, by a linear scan. When several codes
            // share a description, the first in dictionary order wins.
            return this.Cache.Values.FirstOrDefault(x => x.Description == description);
        }

        public bool IsCodeValidByDescription(string description)
        {
            if (string.IsNullOrEmpty(description))
            {
                return false;
            }

            this.LoadCache();

            if (this.Cache == null)
            {
                throw new CacheLoadException(ErrorMessages.LOAD_CACHE_ERROR, this.CodesException);
            }

            return this.Cache.Values.Any(x => x.Description == description);
        }

        public IList<TEntity> FindCodeByDescription(string searchString)
        {
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return null;
            }

            this.LoadCache();

            if (this.Cache == null)
            {
                throw new CacheLoadException(ErrorMessages.LOAD_CACHE_ERROR, this.CodesException);
            }

            return this.Cache.Values.Where(x => !string.IsNullOrWhiteSpace(x.Description) && 
                x.Description.ToUpper().Contains(searchString.ToUpper())).ToList();
        }

        private void OnExperationIterationHandler(object sender, ElapsedEventArgs e)
        {
            // The flag is set first so that LoadCache passes its checks and reloads here. Lookups
            // keep seeing the old dictionary until the new one is assigned.
            this._loadCache = true;
            this.LoadCache();
        }

        protected void LoadCache()
        {
            if (!this._loadCache)
            {
                return;
            }

            // The flag is checked again inside the lock, so threads that waited while another
            // thread loaded return without fetching again.
            lock (this._locker)
            {
                if (!this._loadCache)
                {
                    return;
                }

                try
                {
                    this.Cache = this.CodesRepository.GetCollection();
                }
                catch (Exception ex)
                {
                    LoggingService.Log.Error(ex.ToString());
                    // The error is kept for CacheLoadException, and Cache keeps its previous value
                    // because the assignment never ran.
                    this.CodesException = ex;
                }
                finally
                {
                    // The flag clears whenever a dictionary is present, even after a failed
                    // refresh, so stale data stays until the next timer tick. With no dictionary,
                    // the next lookup tries again.
                    if (this.Cache != null)
                    {
                        this._loadCache = false;
                    }
                }
            }
        }
    }
}
