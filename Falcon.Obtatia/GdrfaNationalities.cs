/*
 * A static facade for GdrfaNationalities codes: GetCode, FindCode and IsCodeValid all delegate to
 * a single repository instance created when the class is first touched.
 */
using System.Collections.Generic;
using Falcon.Services;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;

namespace Falcon.Obtatia
{
    public static class GdrfaNationalities
    {
        private static readonly ICodesConsumer<DefaultCode> _codesRepository;


        /// <summary>
        /// Connection details are chosen by CodeTypeEnum.GdrfaNationalities, and the database
        /// repository is wrapped by CachedCodesRepository with 1800000d as its second argument; a
        /// failure here leaves the type unusable for the rest of the process.
        /// </summary>
        static GdrfaNationalities()
        {
            _codesRepository
                    = new CachedCodesRepository<DefaultCode>(new CodesRepository<DefaultCode>(ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.GdrfaNationalities).ToDbInfrastructure(), new ProtobufServiceCompact<DefaultCode>()), 1800000d);

        }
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
