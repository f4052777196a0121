/*
 * Serves payer license codes from a single cached repository, built once in the static constructor
 * from the PayerLicense connection details and read through a compact Protobuf serializer. Besides
 * lookups by code, it forwards three lookups keyed by description to the same instance.
 * StringCodesExtensions relies on IsCodeValid and GetCode for IsShafafiyaPayerLicense and
 * ToShafafiyaPayerLicense.
 */
using System;
using System.Collections.Generic;
using Falcon.Services;
using Falcon.Services.Contracts;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;

namespace Falcon.Shafafiya
{
    public static class PayerLicensesRepository
    {
        private static readonly ICodesConsumer<DefaultCode> _codesRepository;

        static PayerLicensesRepository()
        {
            _codesRepository =
                new CachedCodesRepository<DefaultCode>(
                    new CodesRepository<DefaultCode>(
                        ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.PayerLicense).ToDbInfrastructure(),
                        new ProtobufServiceCompact<DefaultCode>()),
                    cacheExpiryTime: TimeSpan.FromMinutes(30).TotalMilliseconds);
        }

        public static DefaultCode GetCode(string code) => _codesRepository.GetCode(code);

        public static IList<DefaultCode> FindCode(string searchString) => _codesRepository.FindCode(searchString);

        /// <summary>
        /// This searches the description text instead of the code, and it returns a list, so
        /// several payers can match.
        /// </summary>
        public static IList<DefaultCode> FindCodeByDescription(string searchString) => _codesRepository.FindCodeByDescription(searchString);

        public static DefaultCode GetCodeByDescription(string description) => _codesRepository.GetCodeByDescription(description);

        public static bool IsCodeValidByDescription(string description) => _codesRepository.IsCodeValidByDescription(description);

        public static bool IsCodeValid(string code) => _codesRepository.IsCodeValid(code);
    }
}
