/*
 * Looks up, searches and validates codes of type CodeTypeEnum.SaudiCities. The three static
 * methods delegate unchanged to one cached repository, built once over a database repository that
 * pairs that code type's connection with a compact Protobuf serializer.
 */
using System.Collections.Generic;
using Falcon.Services;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;

namespace Falcon.Aladdin.Repositories
{
    public static class SaudiCitiesRepository
    {
        private static readonly ICodesConsumer<DefaultCode> _codesRepository;

        /// <summary>
        /// The runtime executes this once, before any member is first used. If construction fails,
        /// each later access throws TypeInitializationException.
        /// </summary>
        static SaudiCitiesRepository()
        {
            _codesRepository =new CachedCodesRepository<DefaultCode>(new CodesRepository<DefaultCode>(ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.SaudiCities).ToDbInfrastructure()
                                                                                     ,new Services.ProtobufServiceCompact<DefaultCode>()), 1800000);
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
