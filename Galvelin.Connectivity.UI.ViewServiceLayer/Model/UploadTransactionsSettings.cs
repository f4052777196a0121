/*
 * Holds three display flags for an upload-transactions view; only the actions column is on by
 * default.
 */
namespace Galvelin.Connectivity.UI.ViewServiceLayer.Model
{
    public class UploadTransactionsSettings
    {
        public bool ShowDispositionFlagColumn { get; set; }

        public bool ShowUploadCheckBox { get; set; }

        public bool ShowActionsColumn { get; set; } = true;
    }
}
