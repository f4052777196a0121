using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Exceptions;
using Falcon.Services.Repositories.Contracts;

namespace Falcon.Services.Repositories
{
    /// <summary>
    /// Searches are linear scans over the whole cache; entries default to expiring after 1800000
    /// ms, which is 30 minutes.
    /// </summary>
    internal class TradeDrugCodesCachedRepository : CachedCodesRepository<TradeDrugCode>, ITradeDrugCodesConsumer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TradeDrugCodesCachedRepository"/> class.
        /// </summary>
        /// <param name="codesRepository">The codes repository.</param>
        /// <param name="expirationTimeInMilliseconds">The expiration time in milliseconds.</param>
        public TradeDrugCodesCachedRepository(ICodesRepository<TradeDrugCode> codesRepository, double expirationTimeInMilliseconds = 1800000.0) : base(codesRepository, expirationTimeInMilliseconds)
        {
        }

        /// <summary>
        /// Gets the code by galvelin code.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>TradeDrugCode.</returns>
        public TradeDrugCode GetCodeByGalvelinCode(string code)
        {
            // Empty input returns null without loading the cache.
            if (String.IsNullOrEmpty(code))
            {
                return null;
            }
            LoadCache();
            // LoadCache leaves Cache null on failure; the stored exception is wrapped as the inner
            // cause.
            if (Cache == null)
            {
                throw new CacheLoadException(ErrorMessages.LOAD_CACHE_ERROR, CodesException);
            }
            // Exact, case-sensitive match; returns the first of any duplicates.
            return Cache.Values.FirstOrDefault(x => x.GalvelinCode == code);
        }

        /// <summary>
        /// Gets the code by generic code.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>TradeDrugCode.</returns>
        public TradeDrugCode GetCodeByGenericCode(string code)
        {
            if (String.IsNullOrEmpty(code))
            {
                return null;
            }
            LoadCache();
            if (Cache == null)
            {
                throw new CacheLoadException(ErrorMessages.LOAD_CACHE_ERROR, CodesException);
            }
            return Cache.Values.FirstOrDefault(x => x.GenericCode == code);
        }

        /// <summary>
        /// Determines whether [is valid trade darg code] [the specified code].
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>bool.</returns>
        public bool IsCodeValidByGalvelinCode(string code)
        {
            if (String.IsNullOrEmpty(code))
            {
                return false;
            }
            LoadCache();
            if (Cache == null)
            {
                throw new CacheLoadException(ErrorMessages.LOAD_CACHE_ERROR, CodesException);
            }
            return Cache.Values.Any(x => x.GalvelinCode == code);
        }

        /// <summary>
        /// Finds the trade drug code.
        /// </summary>
        /// <param name="searchString">The search string.</param>
        /// <returns>IList{TradeDrugCode}.</returns>
        public IList<TradeDrugCode> FindTradeDrugCodes(string searchString)
        {
            // Whitespace-only input returns null, not an empty list.
            if (String.IsNullOrWhiteSpace(searchString))
            {
                return null;
            }
            LoadCache();
            if (Cache == null)
            {
                throw new CacheLoadException(ErrorMessages.LOAD_CACHE_ERROR, CodesException);
            }
            // Case-insensitive substring match across code, galvelin code, description, generic
            // name and manufacturer; blank fields are skipped.
            return Cache.Values.Where(x =>
                (!String.IsNullOrWhiteSpace(x.Code) && x.Code.ToUpper().Contains(searchString.ToUpper())) ||
                (!String.IsNullOrWhiteSpace(x.GalvelinCode) && x.GalvelinCode.ToUpper().Contains(searchString.ToUpper())) ||
                (!String.IsNullOrWhiteSpace(x.Description) && x.Description.ToUpper().Contains(searchString.ToUpper())) ||
                (!String.IsNullOrWhiteSpace(x.GenericName) && x.GenericName.ToUpper().Contains(searchString.ToUpper())) ||
                (!String.IsNullOrWhiteSpace(x.ManufacturerName) && x.ManufacturerName.ToUpper().Contains(searchString.ToUpper()))).ToList();
        }

        /// <summary>
        /// Find the trade drug codes by generic code
        /// </summary>
        /// <param name="genericCode">generic code</param>
        /// <returns>IList of TradeDrugCode</returns>
        public IList<TradeDrugCode> FindTradeDrugCodeByExactGenericCode(string genericCode)
        {
            if (String.IsNullOrWhiteSpace(genericCode))
            {
                return null;
            }

            LoadCache();
            if (Cache == null)
            {
                throw new CacheLoadException(ErrorMessages.LOAD_CACHE_ERROR, CodesException);
            }

            // Grouping then flattening returns the same items as the exact Where filter alone.
            return Cache.Values
                .Where(x => x.GenericCode == genericCode)
                .GroupBy(x => x.GenericCode)
                .Select(x => x.ToList())
                .SelectMany(x => x.ToList())
                .ToList();
        }

        /// <summary>
        /// Finds the first code that is equal to the genericCode by generic code.
        /// assumes that the code list has been sorted by highest added priority then the code description
        /// </summary>
        /// <param name="genericCode">The genericCode.</param>
        /// <returns>IList{TradeDrugCode}.</returns>
        public IList<TradeDrugCode> FindCodeByGenericCode(string genericCode)
        {
            if (String.IsNullOrWhiteSpace(genericCode))
            {
                return null;
            }
            LoadCache();
            if (Cache == null)
            {
                throw new CacheLoadException(ErrorMessages.LOAD_CACHE_ERROR, CodesException);
            }
            // Substring match on generic code, keeping one entry per distinct generic code, the
            // first in cache order.
            return Cache.Values
                .Where(x => !String.IsNullOrWhiteSpace(x.GenericCode) && x.GenericCode.ToUpper().Contains(genericCode.ToUpper()))
                .GroupBy(x => x.GenericCode)
                .Select(x => x.FirstOrDefault())
                .Where(x => x != null).ToList();
        }

        /// <summary>
        /// Finds the first code that is equal to the genericCode by generic code.
        /// assumes that the code list has been sorted by highest added priority then the code description
        /// </summary>
        /// <param name="genericName">The genericName.</param>
        /// <returns>IList{TradeDrugCode}.</returns>
        public IList<TradeDrugCode> FindCodeByGenericName(string genericName)
        {
            if (String.IsNullOrWhiteSpace(genericName))
            {
                return null;
            }
            LoadCache();
            if (Cache == null)
            {
                throw new CacheLoadException(ErrorMessages.LOAD_CACHE_ERROR, CodesException);
            }
            // Matches on generic name but keeps one entry per generic code, so names sharing a
            // code yield one result.
            return Cache.Values
                .Where(x => !String.IsNullOrWhiteSpace(x.GenericName) && x.GenericName.ToUpper().Contains(genericName.ToUpper()))
                .GroupBy(x => x.GenericCode)
                .Select(x => x.FirstOrDefault())
                .Where(x => x != null).ToList();
        }
    }
}
