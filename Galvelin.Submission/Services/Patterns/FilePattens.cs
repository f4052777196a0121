/*
 * Builds each known layout once and hands out the same instances, either by transaction type or as
 * a pre-verification set. GetFilePattern, the KsaEs property and the pre-verification lists all
 * return these shared objects. So Initialize's change to the DOH person register layout is seen by
 * every later lookup. Until Initialize runs, that layout's resident column keeps the mandatory
 * flag it was built with.
 */
using System.Collections.Generic;
using System.Linq;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Entities.Excel;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Resources.TransactionElements;
using Galvelin.Submission.Services.Interfaces;
using Galvelin.Submission.Services.Patterns.Special_Patterns;
using Galvelin.Submission.Resources;

namespace Galvelin.Submission.Services.Patterns
{
    public class FilePattens : IFilePattens
    {
        /// <summary>
        /// Each layout is created with the FilePattens instance. Layout constructors such as
        /// ObtatiaCsFilePattern end with Init, so optimized names are ready before any lookup.
        /// </summary>
        private readonly BaseFilePattern _dohCsFilePattern = new DohCsFilePattern();
        private readonly BaseFilePattern _dohRaFilePattern = new DohRaFilePattern();
        private readonly BaseFilePattern _dohPrFilePattern = new DohPrFilePattern();
        private readonly BaseFilePattern _dohCsPrirotiaFilePattern = new DohCsPrirotiaFilePattern();
        private readonly BaseFilePattern _obtatiaCsFilePattern = new ObtatiaCsFilePattern();
        private readonly BaseFilePattern _obtatiaRaFilePattern = new ObtatiaRaFilePattern();
        private readonly BaseFilePattern _obtatiaMrFilePattern = new ObtatiaMrFilePattern();
        private readonly BaseFilePattern _ksaEsFilePattern = new KsaEsFilePattern();

        public BaseFilePattern KsaEs => _ksaEsFilePattern;

        public void Initialize(IAppSettings appSettings)
        {
            // Searches only the first worksheet of the DOH person register layout and matches the
            // column by exact Name. If no column matches, the setting is ignored and the layout
            // stays as built. Otherwise the flag follows the app setting on every call, in either
            // direction.
            ColumnInfo isResident = _dohPrFilePattern.Worksheets[0].Columns.FirstOrDefault(x => x.Name == HaadPersonRes.IsResident);
            if (isResident != null)
                isResident.IsMandatory = appSettings.FlagIsResidentIsMandatory;
        }

        public BaseFilePattern GetFilePattern(SubTransactionTypeEnum transactionType)
        {
            switch (transactionType)
            {
                case SubTransactionTypeEnum.DohClaimSubmission: return _dohCsFilePattern;
                case SubTransactionTypeEnum.DohRemittanceAdvice: return _dohRaFilePattern;
                case SubTransactionTypeEnum.DohPersonRegister: return _dohPrFilePattern;
                case SubTransactionTypeEnum.DohClaimSubmissionPrirotia: return _dohCsPrirotiaFilePattern;

                case SubTransactionTypeEnum.ObtatiaClaimSubmission: return _obtatiaCsFilePattern;
                case SubTransactionTypeEnum.ObtatiaRemittanceAdvice: return _obtatiaRaFilePattern;
                case SubTransactionTypeEnum.ObtatiaMemberRegister: return _obtatiaMrFilePattern;

                case SubTransactionTypeEnum.KsaEncounterSubmission: return _ksaEsFilePattern;
                // Any transaction type without a case above throws ArgumentOutOfRangeException
                // carrying the value that was passed.
                default: throw new System.ArgumentOutOfRangeException(nameof(transactionType), transactionType, null);
            }
        }

        /// <summary>
        /// The checks run in a fixed order: the KSA build wins over a PRIROTIA licence, and only when
        /// neither applies are all the standard DOH and OBTATIA layouts offered. Each call builds a new
        /// list, but the layouts in it are shared.
        /// </summary>
        public IList<BaseFilePattern> GetPreVerificationPatterns(IAppSettings appSettings, ILicenseService licenseService)
        {
            if (appSettings.IsKsaVersion)
                return new List<BaseFilePattern> { _ksaEsFilePattern };

            if (licenseService.IsPrirotia)
                return new List<BaseFilePattern> { _dohCsPrirotiaFilePattern };

            // Default order is OBTATIA claims, DOH claims, DOH remittance, OBTATIA members, DOH
            // person register. The OBTATIA remittance and PRIROTIA layouts do not appear in this
            // list.
            return new List<BaseFilePattern>
            {
                _obtatiaCsFilePattern,
                _dohCsFilePattern,
                _dohRaFilePattern,
                _obtatiaMrFilePattern,
                _dohPrFilePattern
            };
        }
    }
}
