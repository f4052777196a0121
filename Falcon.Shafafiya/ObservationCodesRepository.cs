/*
 * Exposes observation codes through one cached repository, built once in the static constructor
 * from the ObservationCodes connection details. Unlike the DefaultCode repositories, it is generic
 * over ObservationCode for the cache, the database reader and the Protobuf serializer alike. As a
 * result, GetCode and FindCode return that richer type.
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
    public static class ObservationCodesRepository
    {
        private static readonly ICodesConsumer<ObservationCode> _codesRepository;

        static ObservationCodesRepository()
        {
            // The cache expiry is given in milliseconds:
            // TimeSpan.FromMinutes(30).TotalMilliseconds is 1,800,000.
            _codesRepository =
                new CachedCodesRepository<ObservationCode>(
                    new CodesRepository<ObservationCode>(
                        ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.ObservationCodes).ToDbInfrastructure(),
                        new ProtobufServiceCompact<ObservationCode>()),
                    cacheExpiryTime: TimeSpan.FromMinutes(30).TotalMilliseconds);
        }

        public static ObservationCode GetCode(string code) => _codesRepository.GetCode(code);

        public static IList<ObservationCode> FindCode(string searchString) => _codesRepository.FindCode(searchString);

        public static bool IsCodeValid(string code) => _codesRepository.IsCodeValid(code);
    }
}
