/*
 * Gives static access to PayerLicenses codes, looked up either by code or by description. All six
 * methods forward their argument unchanged to one CachedCodesRepository built in the static
 * constructor, so their results, null handling and exceptions are those of that repository.
 */
using System.Collections.Generic;
using Falcon.Services;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;

namespace Falcon.Obtatia
{
    public static class PayerLicensesRepository
    {
        private static readonly ICodesConsumer<DefaultCode> _codesRepository;

        /// <summary>
        /// The static constructor runs once, before the first call, and the field is readonly, so
        /// the repository cannot be replaced afterwards.
        /// </summary>
        static PayerLicensesRepository()
        {
            _codesRepository
                    = new CachedCodesRepository<DefaultCode>(new CodesRepository<DefaultCode>(ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.PayerLicenses).ToDbInfrastructure(), new ProtobufServiceCompact<DefaultCode>()), 1800000d);
        }

        public static DefaultCode GetCode(string code)
        {
            return _codesRepository.GetCode(code);
        }

        public static IList<DefaultCode> FindCode(string searchString)
        {
            return _codesRepository.FindCode(searchString);
        }

        /// <summary>
        /// The description-based lookups use the same repository instance as the code-based ones.
        /// </summary>
        public static IList<DefaultCode> FindCodeByDescription(string searchString)
        {
            return _codesRepository.FindCodeByDescription(searchString);
        }

        public static DefaultCode GetCodeByDescription(string description)
        {
            return _codesRepository.GetCodeByDescription(description);
        }

        public static bool IsCodeValidByDescription(string description)
        {
            return _codesRepository.IsCodeValidByDescription(description);
        }

        public static bool IsCodeValid(string code)
        {
            return _codesRepository.IsCodeValid(code);
        }
    }
}
