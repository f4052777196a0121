/*
 * Exposes lookups of DscLocations codes through static methods that each forward to one shared
 * repository built in the static constructor, so every call goes through the same
 * CachedCodesRepository instance.
 */
using System.Collections.Generic;
using Falcon.Services;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;

namespace Falcon.Obtatia
{
    public static class DscLocations
    {
        private static readonly ICodesConsumer<DefaultCode> _codesRepository;

        /// <summary>
        /// Runs once, before the class is first used; if building the repository throws, every
        /// later access to the class fails with TypeInitializationException.
        /// </summary>
        static DscLocations()
        {
            _codesRepository
                    = new CachedCodesRepository<DefaultCode>(new CodesRepository<DefaultCode>(ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.DscLocations).ToDbInfrastructure(), new ProtobufServiceCompact<DefaultCode>()), 1800000d);
        }

        public static DefaultCode GetCode(string code)
        {
            return _codesRepository.GetCode(code);
        }

        public static IList<DefaultCode> FindCode(string searchString)
        {
            return _codesRepository.FindCode(searchString);
        }

        public static bool IsCodeValid(string code)
        {
            return _codesRepository.IsCodeValid(code);
        }
    }
}
