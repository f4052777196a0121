/*
 * Provides static access to the DOH clinician licence list as ClinicianLicense records. Code and
 * description lookups go through one cached repository, created once before first use and shared
 * by all callers.
 */
using Falcon.Services;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;
using System.Collections.Generic;

namespace Falcon.Shafafiya
{
    public static class ClinicianDohLicensesRepository
    {
        /// <summary>
        /// Only CodeTypeEnum.ClinicianDohLicense sets this apart from
        /// ClinicianMohLicensesRepository and ClinicianObtatiaLicensesRepository, which are
        /// otherwise built the same way.
        /// </summary>
        private static readonly ICodesConsumer<ClinicianLicense> _codesRepository = new CachedCodesRepository<ClinicianLicense>(new CodesRepository<ClinicianLicense>(ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.ClinicianDohLicense).ToDbInfrastructure(), new Services.ProtobufServiceCompact<ClinicianLicense>()), 1800000);

        public static ClinicianLicense GetCode(string code)
        {
            return _codesRepository.GetCode(code);
        }

        public static IList<ClinicianLicense> FindCode(string searchString)
        {
            return _codesRepository.FindCode(searchString);
        }

        public static IList<ClinicianLicense> FindCodeByDescription(string searchString)
        {
            return _codesRepository.FindCodeByDescription(searchString);
        }

        public static ClinicianLicense GetCodeByDescription(string description)
        {
            return _codesRepository.GetCodeByDescription(description);
        }

        public static bool IsCodeValidByDescription(string description)
        {
            return _codesRepository.IsCodeValidByDescription(description);
        }

        /// <summary>
        /// Results and exceptions come unchanged from the cached repository, and nothing is checked
        /// here first.
        /// </summary>
        public static bool IsCodeValid(string code)
        {
            return _codesRepository.IsCodeValid(code);
        }

    }
}
