/*
 * Lets callers query DOH trade drugs by trade code, generic code, generic name, description or
 * Galvelin code, with each static method forwarding to a single TradeDrugCodesCachedRepository.
 * That repository wraps a CodesRepository<TradeDrugCode> on the DohTradeDrug connection, so every
 * query shares one cache for the process.
 */
using Falcon.Services;
using Falcon.Services.Repositories;
using Falcon.Services.Repositories.Contracts;
using Galvelin.Common.Templates;
using System.Collections.Generic;

namespace Falcon.Shafafiya 
{
    /// <summary>
    /// Static facade over the DOH trade drug list; uses a dedicated cached repository exposing
    /// generic-code, generic-name and Galvelin-code lookups.
    /// </summary>
    public static class DohTradeDrugCodesRepository
    {
        /// <summary>
        /// Typed as ITradeDrugCodesConsumer rather than ICodesConsumer so that the generic-code and
        /// Galvelin-code members are reachable. A failure while building it fails the type
        /// initializer, and every later call throws TypeInitializationException.
        /// </summary>
        private static readonly ITradeDrugCodesConsumer _codesRepository = new TradeDrugCodesCachedRepository(new CodesRepository<TradeDrugCode>(ConnectionStringManager.GetConnectionDetailsByCodeType(CodeTypeEnum.DohTradeDrug).ToDbInfrastructure(), new Services.ProtobufServiceCompact<TradeDrugCode>()), 1800000);

        public static TradeDrugCode GetCode(string code)
        {
            return _codesRepository.GetCode(code);
        }

        public static IList<TradeDrugCode> FindCode(string searchString)
        {
            return _codesRepository.FindCode(searchString);
        }

        /// <summary>
        /// Calls a different repository member from FindCode, so the two searches may match
        /// differently; the matching rule lives in the repository.
        /// </summary>
        public static IList<TradeDrugCode> FindTradeDrugCodes(string searchString)
        {
            return _codesRepository.FindTradeDrugCodes(searchString);
        }

        /// <summary>
        /// Matching is decided by the repository's FindCodeByGenericCode;
        /// FindTradeDrugCodeByExactGenericCode is a separate repository call.
        /// </summary>
        public static IList<TradeDrugCode> FindCodeByGenericCode(string genericCode)
        {
            return _codesRepository.FindCodeByGenericCode(genericCode);
        }

        public static IList<TradeDrugCode> FindCodeByGenericName(string genericName)
        {
            return _codesRepository.FindCodeByGenericName(genericName);
        }

        public static IList<TradeDrugCode> FindCodeByDescription(string searchString)
        {
            return _codesRepository.FindCodeByDescription(searchString);
        }

        /// <summary>
        /// Returns a list, so callers must handle several trade drugs sharing one generic code.
        /// </summary>
        public static IList<TradeDrugCode> FindTradeDrugCodeByExactGenericCode(string genericCode)
        {
            return _codesRepository.FindTradeDrugCodeByExactGenericCode(genericCode);
        }

        public static TradeDrugCode GetCodeByDescription(string description)
        {
            return _codesRepository.GetCodeByDescription(description);
        }

        /// <summary>
        /// Single-entry counterpart of the generic-code searches.
        /// </summary>
        public static TradeDrugCode GetCodeByGenericCode(string genericCode)
        {
            return _codesRepository.GetCodeByGenericCode(genericCode);
        }

        public static bool IsCodeValidByDescription(string description)
        {
            return _codesRepository.IsCodeValidByDescription(description);
        }

        /// <summary>
        /// Looks up by Galvelin code, a key distinct from the DOH trade code used by GetCode.
        /// </summary>
        public static TradeDrugCode GetCodeByGalvelinCode(string code)
        {
            return _codesRepository.GetCodeByGalvelinCode(code);
        }

        /// <summary>
        /// Validity is judged against the Galvelin code, not the DOH code.
        /// </summary>
        public static bool IsCodeValidByGalvelinCode(string code)
        {
            return _codesRepository.IsCodeValidByGalvelinCode(code);
        }

        /// <summary>
        /// Separate from IsCodeValidByGalvelinCode; the two validity checks call different
        /// repository members.
        /// </summary>
        public static bool IsCodeValid(string code)
        {
            return _codesRepository.IsCodeValid(code);
        }
    }
}
