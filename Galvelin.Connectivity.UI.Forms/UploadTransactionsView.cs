/*
 * Shows one grid row per transaction file and lets the user start, watch and cancel an upload that
 * the handler of UploadTransactions carries out. Setting Transactions rebuilds the rows, each
 * tagged with its transaction's index, and results come back by that index through
 * UpdateUploadStatus or ShowUnexpectedErrorMessage. Pressing Upload hands out a fresh cancellation
 * token and disables the button. ShowUploadFinishedMessage, ShowErrorMessage or a
 * ShowUnexpectedErrorMessage that matches no row enables it again, while Close and disposal cancel
 * the token. Link cells raise OpenFileContent or OpenReport, and each viewer method first moves
 * itself to the UI thread through RunOnUiThread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Galvelin.Common.UI.WinForms.Helpers;
using Galvelin.Connect;
using Galvelin.Connect.Transactions;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.UI.ViewServiceLayer.Model;
using Galvelin.Connectivity.UI.ViewServiceLayer.ViewModel;
using Galvelin.Connectivity.UI.ViewServiceLayer.Views;
using log4net.Core;

namespace Galvelin.Connectivity.UI.Forms
{
    /// <summary>
    /// One row per transaction file with its upload outcome. The presenter calls the view from its
    /// upload threads, so every method that changes the screen runs itself on the UI thread.
    /// </summary>
    public class UploadTransactionsView : UserControl, IUploadTransactionsView
    {
        /// <summary>
        /// Link text shown in the Report column only for rows that hold an error report.
        /// </summary>
        private const string OPEN_REPORT = "Open report";

        /// <summary>
        /// Bound as the grid's data source; rows edited in place are redrawn through ResetItem.
        /// </summary>
        private readonly BindingList<UploadFileViewModel> _uploadFiles = new BindingList<UploadFileViewModel>();
        private UploadTransactionsSettings _uploadTransactionsSettings = new UploadTransactionsSettings();
        /// <summary>
        /// Source for the token of the current upload; it is replaced on each Upload press and
        /// cancelled by Close and by disposal.
        /// </summary>
        private CancellationTokenSource _cancellation;
        /// <summary>
        /// Marked volatile so that reads from other threads see the value written on the UI thread
        /// when Upload was pressed.
        /// </summary>
        private volatile bool _isValidate;

        public UploadTransactionsView()
        {
            InitializeComponent();
            // The grid is bound only after InitializeComponent has created it; the settings
            // assignment then applies the default column visibility.
            gridUploadFiles.DataSource = _uploadFiles;
            UploadTransactionsSettings = _uploadTransactionsSettings;
        }

        #region IUploadTransactionsView

        public IList<PostOfficeTransaction> Transactions
        {
            set
            {
                // Assigning replaces every row; a null list throws on Count.
                _uploadFiles.Clear();
                for (var i = 0; i < value.Count; i++)
                {
                    var transaction = value[i];
                    // Missing RootObjects count as empty, so both totals become null instead of
                    // throwing.
                    var rootObjects = transaction.RootObjects ?? new List<RootObject>();
                    // Id is the transaction's index: the presenter finds the row of transaction i by it.
                    _uploadFiles.Add(new UploadFileViewModel
                    {
                        Id = i,
                        SenderId = transaction.SenderId.Value,
                        ReceiverId = transaction.ReceiverId.Value,
                        TransactionFile = transaction.TransactionFileName,
                        TransactionDate = transaction.TransactionDate.Value,
                        ClaimedAmount = Total(rootObjects.Select(x => x.Net.Value)),
                        PatientShare = Total(rootObjects.Select(x => x.PatientShare.Value)),
                        RecordCount = transaction.RecordCount,
                        DispositionFlag = transaction.DispositionFlag.Value.ToString(),
                        ToUpload = true
                    });
                }
            }
        }

        /// <summary>
        /// Read only when a ValidationReportForm is opened.
        /// </summary>
        public PostOfficeEnvironmentTypeEnum PostOfficeEnvironmentType { get; set; }

        /// <summary>
        /// Exposes the bound list itself, so changes made through it reach the grid.
        /// </summary>
        public IList<UploadFileViewModel> UploadFiles => _uploadFiles;

        /// <summary>The state of the check box when Upload was pressed.</summary>
        public bool IsValidate => _isValidate;

        public UploadTransactionsSettings UploadTransactionsSettings
        {
            get => _uploadTransactionsSettings;
            set
            {
                // A null value falls back to default settings, so the getter never returns null;
                // one flag drives both the File and Report link columns.
                _uploadTransactionsSettings = value ?? new UploadTransactionsSettings();
                colToUpload.Visible = _uploadTransactionsSettings.ShowUploadCheckBox;
                colDispositionFlag.Visible = _uploadTransactionsSettings.ShowDispositionFlagColumn;
                colViewFile.Visible = _uploadTransactionsSettings.ShowActionsColumn;
                colReport.Visible = _uploadTransactionsSettings.ShowActionsColumn;
            }
        }

        public event OpenReportHandler OpenReport;
        public event OpenFileContentHandler OpenFileContent;
        /// <summary>
        /// Raised by Upload with the token of the newly created CancellationTokenSource.
        /// </summary>
        public event CancellationVoidHandler UploadTransactions;
        public event TransactionSuccessfullyUploadedHandler TransactionSuccessfullyUploaded;

        public void OpenReportForm(IList<UploadValidationErrorMessage> errorMessages, IDictionary<string, byte[]> errorReportDictionary)
        {
            // From another thread, RunOnUiThread re-enters this method on the UI thread and
            // returns true, so the caller stops here; on the UI thread it returns false and the
            // body runs.
            if (RunOnUiThread(() => OpenReportForm(errorMessages, errorReportDictionary)))
                return;

            // Modal and disposed on close; with no parent form the dialog gets no icon.
            using (var form = new ValidationReportForm(PostOfficeEnvironmentType, errorMessages, errorReportDictionary, null, ParentForm?.Icon))
            {
                form.ShowDialog(ParentForm);
            }
        }

        public void OpenFileContentViewer(byte[] content)
        {
            if (RunOnUiThread(() => OpenFileContentViewer(content)))
                return;

            using (var form = new Form
            {
                Name = "FileContentForm",
                Text = "Transaction File",
                Icon = ParentForm?.Icon,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.CenterParent,
                ClientSize = new Size(800, 600)
            })
            {
                // The content is decoded as UTF-8, and a null array shows an empty box.
                form.Controls.Add(new TextBox
                {
                    Name = "tbContent",
                    Dock = DockStyle.Fill,
                    Multiline = true,
                    ReadOnly = true,
                    ScrollBars = ScrollBars.Both,
                    WordWrap = false,
                    Font = new Font(FontFamily.GenericMonospace, 9F),
                    Text = content == null ? string.Empty : Encoding.UTF8.GetString(content)
                });
                form.ShowDialog(ParentForm);
            }
        }

        public void UpdateUploadStatus(int fileId, UploadResponse response)
        {
            if (RunOnUiThread(() => UpdateUploadStatus(fileId, response)))
                return;

            // Rows are found by Id, which is the transaction index and not the grid position; an
            // Id with no row is ignored.
            var uploadFile = _uploadFiles.FirstOrDefault(x => x.Id == fileId);
            if (uploadFile == null)
                return;

            uploadFile.ResponseCode = response.ResponseCode;
            uploadFile.Status = uploadFile.UploadStatus = response.IsSuccess ? UploadStatusEnum.Success : UploadStatusEnum.Failed;
            uploadFile.StatusDescription = response.ResponseCode.ToString().AddSpaces();
            uploadFile.TransactionId = response.TransactionId;
            uploadFile.ErrorDescription = response.ErrorMessage;
            uploadFile.ErrorReportContent = response.ErrorReport;
            // Report link text appears only when a report came back, matching the check the click
            // handler makes before raising OpenReport.
            uploadFile.ErrorReportDescription = response.ErrorReport != null ? OPEN_REPORT : null;
            // ResetItem makes the grid redraw this row from its edited values.
            _uploadFiles.ResetItem(_uploadFiles.IndexOf(uploadFile));

            // Raised on the UI thread, after the row is updated, and only for successful
            // responses.
            if (response.IsSuccess)
                TransactionSuccessfullyUploaded?.Invoke(uploadFile);
        }

        public void ShowUploadFinishedMessage()
        {
            if (RunOnUiThread(ShowUploadFinishedMessage))
                return;

            btnUpload.Enabled = true;
            // With five rows of which three succeeded, the message reads "3 of 5"; failed rows and
            // rows never sent count only toward the total.
            var uploaded = _uploadFiles.Count(x => x.UploadStatus == UploadStatusEnum.Success);
            MessageDialog.ShowInfoMessage($"Upload finished: {uploaded} of {_uploadFiles.Count} files are uploaded.", "Upload");
        }

        public void ShowUnexpectedErrorMessage(Exception ex, int? fileId = null)
        {
            if (RunOnUiThread(() => ShowUnexpectedErrorMessage(ex, fileId)))
                return;

            $"Upload error{(fileId.HasValue ? $" of file {fileId}" : string.Empty)}: {ex}".ToLog(Level.Error);

            // A fileId that matches a row marks only that row as failed and returns, leaving
            // Upload disabled; any other error ends the whole upload and enables the button again.
            var uploadFile = fileId.HasValue ? _uploadFiles.FirstOrDefault(x => x.Id == fileId.Value) : null;
            if (uploadFile != null)
            {
                uploadFile.Status = uploadFile.UploadStatus = UploadStatusEnum.Failed;
                uploadFile.StatusDescription = "Unexpected error";
                uploadFile.ErrorDescription = ex.Message;
                _uploadFiles.ResetItem(_uploadFiles.IndexOf(uploadFile));
                return;
            }

            btnUpload.Enabled = true;
            // A cancelled upload ends here too; it was asked for, so nothing is shown.
            if (!(ex is OperationCanceledException))
                MessageDialog.ShowUnexpectedErrorMessage(ex.Message);
        }

        public void ShowErrorMessage(string message, string header = "Error")
        {
            if (RunOnUiThread(() => ShowErrorMessage(message, header)))
                return;

            // Re-enabled before the dialog blocks, so the button is usable again once the message
            // closes.
            btnUpload.Enabled = true;
            MessageDialog.ShowErrorMessage(message, header);
        }

        #endregion

        #region Event handlers

        private void BtnUpload_Click(object sender, EventArgs e)
        {
            // Stays disabled until the upload is reported over through one of the message methods.
            btnUpload.Enabled = false;
            // The check box is read once here, so toggling it during an upload does not change
            // IsValidate.
            _isValidate = chkValidate.Checked;
            // The previous source is disposed before a new one replaces it, so each upload gets a
            // token of its own.
            _cancellation?.Dispose();
            _cancellation = new CancellationTokenSource();
            UploadTransactions?.Invoke(_cancellation.Token);
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Cancels the running upload, if there is one, before closing the host form.
            _cancellation?.Cancel();
            ParentForm?.Close();
        }

        private void GridUploadFiles_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks arrive with row index -1 and are ignored here.
            if (e.RowIndex < 0 || e.RowIndex >= _uploadFiles.Count)
                return;

            var uploadFile = _uploadFiles[e.RowIndex];
            if (e.ColumnIndex == colViewFile.Index)
            {
                OpenFileContent?.Invoke(uploadFile.Id);
            }
            else if (e.ColumnIndex == colReport.Index && uploadFile.ErrorReportContent != null)
            {
                // The report is keyed by the row's file name and opens only when the row holds
                // report bytes.
                OpenReport?.Invoke(new Dictionary<string, byte[]> { { uploadFile.TransactionFile, uploadFile.ErrorReportContent } });
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Runs the action on the UI thread when called from another one and tells whether it did;
        /// once the view is gone there is nothing left to show, so the call is dropped.
        /// </summary>
        private bool RunOnUiThread(Action action)
        {
            // Once disposal has started the call counts as handled, so callers return without
            // touching the controls.
            if (IsDisposed || Disposing)
                return true;

            // False means the caller is already on the UI thread and should run its own body.
            if (!InvokeRequired)
                return false;

            // Invoke blocks the calling thread until the action has finished on the UI thread,
            // including any modal dialog it shows; disposal racing the call is dropped, while
            // other InvalidOperationExceptions propagate.
            try
            {
                Invoke(action);
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException) when (IsDisposed || !IsHandleCreated)
            {
            }

            return true;
        }

        /// <summary>
        /// Sums only the known values and gives null when none is known: {10, null, 5} gives 15,
        /// while {null, null} or an empty list gives null.
        /// </summary>
        private static decimal? Total(IEnumerable<decimal?> values)
        {
            var known = values.Where(x => x.HasValue).ToList();
            return known.Count > 0 ? known.Sum() : null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancels any running upload before disposing its token source and the designer
                // components.
                _cancellation?.Cancel();
                _cancellation?.Dispose();
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer Section

        /// <summary>
        /// SetColumn makes every column read-only, and only the Upload check-box column is made
        /// editable afterwards; AutoGenerateColumns is off, so only these fifteen columns appear.
        /// </summary>
        private void InitializeComponent()
        {
            gridUploadFiles = new DataGridView();
            colToUpload = new DataGridViewCheckBoxColumn();
            colTransactionFile = new DataGridViewTextBoxColumn();
            colSenderId = new DataGridViewTextBoxColumn();
            colReceiverId = new DataGridViewTextBoxColumn();
            colTransactionDate = new DataGridViewTextBoxColumn();
            colRecordCount = new DataGridViewTextBoxColumn();
            colClaimedAmount = new DataGridViewTextBoxColumn();
            colPatientShare = new DataGridViewTextBoxColumn();
            colDispositionFlag = new DataGridViewTextBoxColumn();
            colStatus = new DataGridViewTextBoxColumn();
            colStatusDescription = new DataGridViewTextBoxColumn();
            colTransactionId = new DataGridViewTextBoxColumn();
            colErrorDescription = new DataGridViewTextBoxColumn();
            colViewFile = new DataGridViewLinkColumn();
            colReport = new DataGridViewLinkColumn();
            pnlButtons = new Panel();
            chkValidate = new CheckBox();
            btnUpload = new Button();
            btnClose = new Button();
            ((ISupportInitialize)gridUploadFiles).BeginInit();
            pnlButtons.SuspendLayout();
            SuspendLayout();
            // 
            // columns
            // 
            SetColumn(colToUpload, "ToUpload", "Upload", 50);
            SetColumn(colTransactionFile, "TransactionFile", "Transaction File", 260);
            SetColumn(colSenderId, "SenderId", "Sender", 80);
            SetColumn(colReceiverId, "ReceiverId", "Receiver", 80);
            SetColumn(colTransactionDate, "TransactionDate", "Date", 110);
            SetColumn(colRecordCount, "RecordCount", "Records", 60);
            SetColumn(colClaimedAmount, "ClaimedAmount", "Claimed", 80);
            SetColumn(colPatientShare, "PatientShare", "Patient Share", 80);
            SetColumn(colDispositionFlag, "DispositionFlag", "Disposition", 80);
            SetColumn(colStatus, "UploadStatus", "Status", 80);
            SetColumn(colStatusDescription, "StatusDescription", "Reply", 110);
            SetColumn(colTransactionId, "TransactionId", "Transaction ID", 110);
            SetColumn(colErrorDescription, "ErrorDescription", "Error", 250);
            SetColumn(colViewFile, null, "File", 50);
            SetColumn(colReport, "ErrorReportDescription", "Report", 80);
            colToUpload.ReadOnly = false;
            // 
            // gridUploadFiles
            // 
            gridUploadFiles.AllowUserToAddRows = false;
            gridUploadFiles.AllowUserToDeleteRows = false;
            gridUploadFiles.AutoGenerateColumns = false;
            gridUploadFiles.Columns.AddRange(colToUpload, colTransactionFile, colSenderId, colReceiverId, colTransactionDate,
                colRecordCount, colClaimedAmount, colPatientShare, colDispositionFlag, colStatus, colStatusDescription,
                colTransactionId, colErrorDescription, colViewFile, colReport);
            // Mono reaches the grid when a link column's text is set, so it is set once added.
            colViewFile.Text = "View";
            colViewFile.UseColumnTextForLinkValue = true;
            gridUploadFiles.Dock = DockStyle.Fill;
            gridUploadFiles.Name = "gridUploadFiles";
            gridUploadFiles.RowHeadersVisible = false;
            gridUploadFiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridUploadFiles.CellContentClick += GridUploadFiles_CellContentClick;
            // 
            // chkValidate
            // 
            chkValidate.AutoSize = true;
            chkValidate.Location = new Point(12, 14);
            chkValidate.Name = "chkValidate";
            chkValidate.Text = "Validate only (the files are checked, not processed)";
            // 
            // btnUpload
            // 
            btnUpload.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnUpload.Location = new Point(824, 10);
            btnUpload.Name = "btnUpload";
            btnUpload.Size = new Size(75, 23);
            btnUpload.Text = "Upload";
            btnUpload.Click += BtnUpload_Click;
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnClose.Location = new Point(905, 10);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.Text = "Close";
            btnClose.Click += BtnClose_Click;
            // 
            // pnlButtons
            // 
            pnlButtons.Controls.Add(chkValidate);
            pnlButtons.Controls.Add(btnUpload);
            pnlButtons.Controls.Add(btnClose);
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(992, 44);
            // 
            // UploadTransactionsView
            // 
            Controls.Add(gridUploadFiles);
            Controls.Add(pnlButtons);
            Name = "UploadTransactionsView";
            Size = new Size(992, 400);
            ((ISupportInitialize)gridUploadFiles).EndInit();
            pnlButtons.ResumeLayout(false);
            pnlButtons.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// The name is "col" plus the bound property, or plus the header when unbound: the View
        /// link column becomes colFile and the status column becomes colUploadStatus.
        /// </summary>
        private static void SetColumn(DataGridViewColumn column, string dataPropertyName, string headerText, int width)
        {
            column.DataPropertyName = dataPropertyName;
            column.HeaderText = headerText;
            column.Name = "col" + (dataPropertyName ?? headerText);
            column.Width = width;
            column.ReadOnly = true;
        }

        private IContainer components;
        private DataGridView gridUploadFiles;
        private DataGridViewCheckBoxColumn colToUpload;
        private DataGridViewTextBoxColumn colTransactionFile;
        private DataGridViewTextBoxColumn colSenderId;
        private DataGridViewTextBoxColumn colReceiverId;
        private DataGridViewTextBoxColumn colTransactionDate;
        private DataGridViewTextBoxColumn colRecordCount;
        private DataGridViewTextBoxColumn colClaimedAmount;
        private DataGridViewTextBoxColumn colPatientShare;
        private DataGridViewTextBoxColumn colDispositionFlag;
        private DataGridViewTextBoxColumn colStatus;
        private DataGridViewTextBoxColumn colStatusDescription;
        private DataGridViewTextBoxColumn colTransactionId;
        private DataGridViewTextBoxColumn colErrorDescription;
        private DataGridViewLinkColumn colViewFile;
        private DataGridViewLinkColumn colReport;
        private Panel pnlButtons;
        private CheckBox chkValidate;
        private Button btnUpload;
        private Button btnClose;

        #endregion
    }
}
