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
    /// Provides convenient access to the nationality code repository for Falcon
    /// </summary>
    public static class NationalityCodesRepository
    {
        /// <summary>
        /// Shared by every caller; built once by the static constructor.
        /// </summary>
        private static readonly ICodesConsumer<DefaultCode> _codesRepository;

        static NationalityCodesRepository()
        {
            // Same 30-minute (1,800,000 ms) cache as the other code repositories, so table changes
            // can take that long to appear.
            _codesRepository =
               new CachedCodesRepository<DefaultCode>(
                   new CodesRepository<DefaultCode>(
                       ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.Nationality).ToDbInfrastructure(),
                       new ProtobufServiceCompact<DefaultCode>()),
                   cacheExpiryTime: TimeSpan.FromMinutes(30).TotalMilliseconds);
        }

        /// <summary>
        /// Gets a code object that corresponds to the provided nationality code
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
            return _codesRepository.FindCode(searchString);
        }

        /// <summary>
        /// Assertive of whether a nationality code exists within the repository
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool IsCodeValid(string code) => _codesRepository.IsCodeValid(code);

        #region Country Overrides for the CodesRepository

        /// <summary>
        /// The country overrides look up by description rather than by code, so a country name is
        /// passed here, not a nationality code.
        /// </summary>
        public static DefaultCode GetCodeByCountry(string description) => _codesRepository.GetCodeByDescription(description);

        public static bool IsCountryValid(string description) => _codesRepository.IsCodeValidByDescription(description);

        /// <summary>
        /// Searches descriptions, not codes, unlike FindCode.
        /// </summary>
        public static IList<DefaultCode> FindCodeByCountry(string searchString) => _codesRepository.FindCodeByDescription(searchString);

        #endregion
    }
}
