/*
 * Answers lookups on DOH facility licences by forwarding each static call to one cached
 * repository. That repository loads records over the FacilityDohLicense connection and serializes
 * them with ProtobufServiceCompact<FacilityCode>.
 */
using Falcon.Services;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;
using System.Collections.Generic;

namespace Falcon.Shafafiya 
{
    /// <summary>
    /// Static facade over the DOH facility licence list, typed as FacilityCode unlike the OBTATIA and
    /// MOH facility lists.
    /// </summary>
    public static class FacilityDohLicensesRepository
    {
        /// <summary>
        /// Created once, before the field is first needed, and shared by all callers. An exception
        /// during creation leaves the class throwing TypeInitializationException for the rest of
        /// the AppDomain.
        /// </summary>
        private static readonly ICodesConsumer<FacilityCode> _codesRepository = new CachedCodesRepository<FacilityCode>(new CodesRepository<FacilityCode>(ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.FacilityDohLicense).ToDbInfrastructure(), new Services.ProtobufServiceCompact<FacilityCode>()), 1800000);

        public static FacilityCode GetCode(string code)
        {
            return _codesRepository.GetCode(code);
        }

        public static IList<FacilityCode> FindCode(string searchString)
        {
            return _codesRepository.FindCode(searchString);
        }

        public static IList<FacilityCode> FindCodeByDescription(string searchString)
        {
            return _codesRepository.FindCodeByDescription(searchString);
        }

        /// <summary>
        /// Returns one record by description, as opposed to the list from FindCodeByDescription.
        /// </summary>
        public static FacilityCode GetCodeByDescription(string description)
        {
            return _codesRepository.GetCodeByDescription(description);
        }

        public static bool IsCodeValidByDescription(string description)
        {
            return _codesRepository.IsCodeValidByDescription(description);
        }

        /// <summary>
        /// Validity comes from the cached repository without extra checks.
        /// </summary>
        public static bool IsCodeValid(string code)
        {
            return _codesRepository.IsCodeValid(code);
        }
    }
}
