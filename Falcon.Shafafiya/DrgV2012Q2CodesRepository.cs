/*
 * Provides static access to DRG codes of type DohDrgCodeV2012Q2. Every lookup by code or
 * description goes to one cached repository, created before first use and shared across the
 * process.
 */
using Falcon.Services;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;
using System.Collections.Generic;

namespace Falcon.Shafafiya 
{
    public static class DrgV2012Q2CodesRepository
    {
        /// <summary>
        /// Reads from the CodeTypeEnum.DrgV2012Q2 connection. DrgV2012Q2Patch2014CodesRepository
        /// uses the same record type on a different connection, so the two caches are independent.
        /// </summary>
        private static readonly ICodesConsumer<DohDrgCodeV2012Q2> _codesRepository = new CachedCodesRepository<DohDrgCodeV2012Q2>(new CodesRepository<DohDrgCodeV2012Q2>(ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.DrgV2012Q2).ToDbInfrastructure(), new Services.ProtobufServiceCompact<DohDrgCodeV2012Q2>()), 1800000);

        public static DohDrgCodeV2012Q2 GetCode(string code)
        {
            return _codesRepository.GetCode(code);
        }

        public static IList<DohDrgCodeV2012Q2> FindCode(string searchString)
        {
            return _codesRepository.FindCode(searchString);
        }

        public static IList<DohDrgCodeV2012Q2> FindCodeByDescription(string searchString)
        {
            return _codesRepository.FindCodeByDescription(searchString);
        }

        /// <summary>
        /// Gets one entry by description; FindCodeByDescription returns the list form.
        /// </summary>
        public static DohDrgCodeV2012Q2 GetCodeByDescription(string description)
        {
            return _codesRepository.GetCodeByDescription(description);
        }

        public static bool IsCodeValidByDescription(string description)
        {
            return _codesRepository.IsCodeValidByDescription(description);
        }

        /// <summary>
        /// Whatever the repository returns or throws is passed back unchanged.
        /// </summary>
        public static bool IsCodeValid(string code)
        {
            return _codesRepository.IsCodeValid(code);
        }
    }
}
