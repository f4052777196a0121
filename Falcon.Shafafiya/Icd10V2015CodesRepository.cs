/*
 * Provides the Icd10V2015 code list through static methods that forward lookups by code and by
 * description to a single process-wide cached repository.
 */
using Falcon.Services;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;
using System.Collections.Generic;

namespace Falcon.Shafafiya 
{
    public static class Icd10V2015CodesRepository
    {
        /// <summary>
        /// Built once from the CodeTypeEnum.Icd10V2015 connection; the Icd9 classes use the same
        /// construction on their own connections and caches. If this throws, every call raises
        /// TypeInitializationException.
        /// </summary>
        private static readonly ICodesConsumer<DefaultCode> _codesRepository = new CachedCodesRepository<DefaultCode>(new CodesRepository<DefaultCode>(ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.Icd10V2015).ToDbInfrastructure(), new Services.ProtobufServiceCompact<DefaultCode>()), 1800000);

        public static DefaultCode GetCode(string code)
        {
            return _codesRepository.GetCode(code);
        }

        public static IList<DefaultCode> FindCode(string searchString)
        {
            return _codesRepository.FindCode(searchString);
        }

        public static IList<DefaultCode> FindCodeByDescription(string searchString)
        {
            return _codesRepository.FindCodeByDescription(searchString);
        }

        /// <summary>
        /// Single-entry lookup by description.
        /// </summary>
        public static DefaultCode GetCodeByDescription(string description)
        {
            return _codesRepository.GetCodeByDescription(description);
        }

        public static bool IsCodeValidByDescription(string description)
        {
            return _codesRepository.IsCodeValidByDescription(description);
        }

        /// <summary>
        /// Input reaches the repository unchanged, null included.
        /// </summary>
        public static bool IsCodeValid(string code)
        {
            return _codesRepository.IsCodeValid(code);
        }
    }
}
