/*
 * Exposes the benefits-package code list through static calls. A single cached repository answers
 * code lookups, searches and validity checks by plain forwarding; it is built from that code
 * type's connection details and a compact protobuf serializer.
 */
using Falcon.Services;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;
using System.Collections.Generic;

namespace Falcon.Shafafiya 
{
    public static class BenefitPackageCodesRepository
    {
        /// <summary>
        /// Built once, before first use, and shared by all callers. If construction throws, every
        /// later call fails with TypeInitializationException.
        /// </summary>
        private static readonly ICodesConsumer<DefaultCode> _codesRepository = new CachedCodesRepository<DefaultCode>(new CodesRepository<DefaultCode>(ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.BenefitsPackage).ToDbInfrastructure(), new Services.ProtobufServiceCompact<DefaultCode>()), 1800000);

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
