/*
 * Offers code lookup, search and validity on the GalvelinTradeDrug list by forwarding to one
 * cached repository shared by all callers.
 */
using Falcon.Services;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;
using System.Collections.Generic;

namespace Falcon.Shafafiya
{
    /// <summary>
    /// Static facade over the GalvelinTradeDrug list; it uses the generic cache, so only code
    /// lookups exist here.
    /// </summary>
    public static class GalvelinTradeDrugCodesRepository
    {
        /// <summary>
        /// Holds TradeDrugCode records like DohTradeDrugCodesRepository but reads the
        /// CodeTypeEnum.GalvelinTradeDrug connection through its own cache. A construction failure
        /// makes every call throw TypeInitializationException.
        /// </summary>
        private static readonly ICodesConsumer<TradeDrugCode> _codesRepository = new CachedCodesRepository<TradeDrugCode>(new CodesRepository<TradeDrugCode>(ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.GalvelinTradeDrug).ToDbInfrastructure(), new Services.ProtobufServiceCompact<TradeDrugCode>()), 1800000);

        public static TradeDrugCode GetCode(string code)
        {
            return _codesRepository.GetCode(code);
        }

        public static IList<TradeDrugCode> FindCode(string searchString)
        {
            return _codesRepository.FindCode(searchString);
        }

        /// <summary>
        /// No local checks before forwarding.
        /// </summary>
        public static bool IsCodeValid(string code)
        {
            return _codesRepository.IsCodeValid(code);
        }
    }
}
