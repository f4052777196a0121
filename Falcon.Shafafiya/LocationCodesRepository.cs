/*
 * Exposes location codes through one repository instance shared by the whole class. The static
 * constructor runs once, before first use, and wraps a database-backed CodesRepository in a
 * CachedCodesRepository. The database connection is found by the LocationCodes code type, and
 * entries are read with a compact Protobuf serializer. Each public method just forwards to that
 * shared instance.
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
    public static class LocationCodesRepository
    {
        private static readonly ICodesConsumer<DefaultCode> _codesRepository;

        static LocationCodesRepository()
        {
            // The expiry is passed in milliseconds, so 30 minutes arrives as 1,800,000.
            _codesRepository =
                new CachedCodesRepository<DefaultCode>(
                    new CodesRepository<DefaultCode>(
                        ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.LocationCodes).ToDbInfrastructure(),
                        new ProtobufServiceCompact<DefaultCode>()),
                    cacheExpiryTime: TimeSpan.FromMinutes(30).TotalMilliseconds);
        }

        public static DefaultCode GetCode(string code) => _codesRepository.GetCode(code);

        public static IList<DefaultCode> FindCode(string searchString) => _codesRepository.FindCode(searchString);

        public static bool IsCodeValid(string code) => _codesRepository.IsCodeValid(code);
    }
}
