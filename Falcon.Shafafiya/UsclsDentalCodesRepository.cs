/*
 * Serves USCLS dental codes as UsclsCode objects from one cached repository, set up once from the
 * UsclsDental connection details. In StringCodesExtensions, ToActivityCode checks it after CDT in
 * the untyped fallback chain, but before CDT when activityType is Cdt. ToActivityType maps a hit
 * here to ActivityType.Cdt.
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
    public static class UsclsDentalCodesRepository
    {
        private static readonly ICodesConsumer<UsclsCode> _codesRepository;

        static UsclsDentalCodesRepository()
        {
            _codesRepository =
                new CachedCodesRepository<UsclsCode>(
                    new CodesRepository<UsclsCode>(
                        ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.UsclsDental).ToDbInfrastructure(),
                        new ProtobufServiceCompact<UsclsCode>()),
                    cacheExpiryTime: TimeSpan.FromMinutes(30).TotalMilliseconds);
        }

        public static UsclsCode GetCode(string code) => _codesRepository.GetCode(code);

        public static IList<UsclsCode> FindCode(string searchString) => _codesRepository.FindCode(searchString);

        /// <summary>
        /// This searches the description text rather than the code, and more than one UsclsCode may
        /// come back.
        /// </summary>
        public static IList<UsclsCode> FindCodeByDescription(string searchString) => _codesRepository.FindCodeByDescription(searchString);

        public static UsclsCode GetCodeByDescription(string description) => _codesRepository.GetCodeByDescription(description);

        public static bool IsCodeValidByDescription(string description) => _codesRepository.IsCodeValidByDescription(description);

        public static bool IsCodeValid(string code) => _codesRepository.IsCodeValid(code);
    }
}
