/*
 * Drives the statistics view. Initialize sets the summary tab title and picks the active summary
 * grid for a transaction type, Show assigns the files and summary data sources, and Clear sets
 * both to null. Initialize needs a recognised type; None or an unlisted value throws
 * ArgumentOutOfRangeException before touching the view.
 */
#region

using System;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Resources;
using Galvelin.Submission.UI.Views;

#endregion

namespace Galvelin.Submission.Presenters
{
    public class StatisticsPresenter
    {
        #region Fields

        private readonly IStatisticsView _view;

        #endregion

        #region Constructor(s)

        public StatisticsPresenter(IStatisticsView view)
        {
            _view = view;
        }

        #endregion

        #region Public methods

        public void Clear()
        {
            // Both sources go to null together, so no grid keeps rows from an earlier run; Show
            // fills them again.
            _view.FilesDataSource = null;
            _view.SummaryDataSource = null;
        }

        public void Initialize(SubTransactionTypeEnum transactionType)
        {
            ConfigureGridViews(transactionType);
        }

        public void Show(object fileData, object summaryData)
        {
            // Show does not switch grids, so the summary data has to fit the grid that Initialize
            // made active for the same transaction type.
            _view.FilesDataSource = fileData;
            _view.SummaryDataSource = summaryData;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Four summary grids are shared by type: every claim submission uses GridViewCsSummary,
        /// both remittance advices use GridViewRaSummary, and the person and member registers use
        /// GridViewPrSummary. KsaEncounterSubmission alone uses GridViewEsSummary. Titles follow
        /// the same grouping; for example, ObtatiaMemberRegister gives the persons title with
        /// GridViewPrSummary.
        /// </summary>
        private void ConfigureGridViews(SubTransactionTypeEnum transactionType)
        {
            switch (transactionType)
            {
                // None has no summary layout, so it is rejected just like a value the switch does
                // not list.
                case SubTransactionTypeEnum.None:
                    throw new ArgumentOutOfRangeException(nameof(transactionType), transactionType, null);
                case SubTransactionTypeEnum.DohClaimSubmission:
                    _view.TabPageSummaryName = StatisticsControlResources.TabHeaderClaimsSummary;
                    _view.ActiveGridViewSummary = _view.GridViewCsSummary;
                    break;
                case SubTransactionTypeEnum.DohRemittanceAdvice:
                    _view.TabPageSummaryName = StatisticsControlResources.TabHeaderClaimsSummary;
                    _view.ActiveGridViewSummary = _view.GridViewRaSummary;
                    break;
                case SubTransactionTypeEnum.DohPersonRegister:
                    _view.TabPageSummaryName = StatisticsControlResources.TabHeaderPersonsSummary;
                    _view.ActiveGridViewSummary = _view.GridViewPrSummary;
                    break;
                case SubTransactionTypeEnum.DohClaimSubmissionPrirotia:
                    _view.TabPageSummaryName = StatisticsControlResources.TabHeaderClaimsSummary;
                    _view.ActiveGridViewSummary = _view.GridViewCsSummary;
                    break;
                case SubTransactionTypeEnum.ObtatiaClaimSubmission:
                    _view.TabPageSummaryName = StatisticsControlResources.TabHeaderClaimsSummary;
                    _view.ActiveGridViewSummary = _view.GridViewCsSummary;
                    break;
                case SubTransactionTypeEnum.ObtatiaRemittanceAdvice:
                    _view.TabPageSummaryName = StatisticsControlResources.TabHeaderClaimsSummary;
                    _view.ActiveGridViewSummary = _view.GridViewRaSummary;
                    break;
                case SubTransactionTypeEnum.ObtatiaMemberRegister:
                    _view.TabPageSummaryName = StatisticsControlResources.TabHeaderPersonsSummary;
                    _view.ActiveGridViewSummary = _view.GridViewPrSummary;
                    break;
                case SubTransactionTypeEnum.KsaEncounterSubmission:
                    _view.TabPageSummaryName = StatisticsControlResources.TabHeaderEncountersSummary;
                    _view.ActiveGridViewSummary = _view.GridViewEsSummary;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(transactionType), transactionType, null);
            }
        }

        #endregion
    }
}
