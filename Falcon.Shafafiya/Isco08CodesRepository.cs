using System;
using System.Collections.Generic;
using Falcon.Services;
using Falcon.Services.Contracts;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;

namespace Falcon.Shafafiya
{
    /// <summary>
    /// Provides convenient access to the ISCO-08 code repository for Falcon
    /// </summary>
    public static class Isco08CodesRepository
    {
        /// <summary>
        /// Shared by every caller in the process; built once by the static constructor, so all
        /// lookups share one cache.
        /// </summary>
        private static readonly ICodesConsumer<DefaultCode> _codesRepository;

        static Isco08CodesRepository()
        {
            // Wraps the database repository in a cache whose entries expire after 30 minutes
            // (1,800,000 ms), so code table changes can take up to that long to appear.
            _codesRepository =
                new CachedCodesRepository<DefaultCode>(
                    new CodesRepository<DefaultCode>(
                        ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.Isco08).ToDbInfrastructure(),
                        new ProtobufServiceCompact<DefaultCode>()),
                    cacheExpiryTime: TimeSpan.FromMinutes(30).TotalMilliseconds);
        }

        /// <summary>
        /// Gets a code object that corresponds to the provided ISCO-08 code
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static DefaultCode GetCode(string code)
        {
            return _codesRepository.GetCode(code);
        }

        /// <summary>
        /// Finds all instances of codes that match the search string
        /// </summary>
        /// <param name="searchString"></param>
        /// <returns></returns>
        public static IList<DefaultCode> FindCode(string searchString)
        {
            // Matching rules for the search string are those of the underlying repository, not
            // applied here.
            return _codesRepository.FindCode(searchString);
        }

        /// <summary>
        /// Assertive of whether an ISCO-08 code exists within the repository
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool IsCodeValid(string code) => 
            _codesRepository.IsCodeValid(code);
    }
}
