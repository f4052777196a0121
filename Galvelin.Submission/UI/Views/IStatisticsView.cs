/*
 * Statistics view built on DevExpress grid views: four named summary grids, a settable active one,
 * and set-only data sources for files and summary.
 */
namespace Galvelin.Submission.UI.Views {
    using DevExpress.XtraGrid.Views.Grid;

    public interface IStatisticsView {
        string TabPageSummaryName { set; }
        GridView ActiveGridViewSummary { get; set; }
        GridView GridViewCsSummary { get; }
        GridView GridViewRaSummary { get; }
        GridView GridViewPrSummary { get; }
        GridView GridViewEsSummary { get; }

        object FilesDataSource { set; }
        object SummaryDataSource { set; }
    }
}
