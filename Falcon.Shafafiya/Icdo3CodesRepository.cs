/*
 * Gives static access to Icdo3 codes with three pass-through methods over one shared cached
 * repository.
 */
using Falcon.Services;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;
using System.Collections.Generic;

namespace Falcon.Shafafiya
{
    public static class Icdo3CodesRepository
    {
        /// <summary>
        /// Built before first use from the CodeTypeEnum.Icdo3 connection, and a construction
        /// failure makes each call throw TypeInitializationException. The description lookups
        /// available on ICodesConsumer are not exposed.
        /// </summary>
        private static readonly ICodesConsumer<DefaultCode> _codesRepository = new CachedCodesRepository<DefaultCode>(new CodesRepository<DefaultCode>(ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.Icdo3).ToDbInfrastructure(), new Services.ProtobufServiceCompact<DefaultCode>()), 1800000);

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
