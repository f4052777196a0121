/*
 * Builds the claim-search screen in code and serves as the view for the find-claim presenter,
 * which does the work through this class's events. Search, or Enter in the text box, reads a fresh
 * criteria object from the controls, resets the pager to page 1 and raises SearchClaims; later
 * page changes reuse that stored criteria with a new start row. Export builds criteria from the
 * current controls and raises ExportToExcel with the chosen file. Import raises ImportFromExcel
 * and keeps the file name, so the validation report opens in that file's folder. A Task returned
 * by an event is shown in a modal progress form, and every handler logs exceptions and shows a
 * generic error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using AutoMapper;
using Galvelin.Common.Services;
using Galvelin.Common.UI.WinForms;
using Galvelin.Common.UI.WinForms.Controls;
using Galvelin.Common.UI.WinForms.Helpers;
using Galvelin.Connect;
using Galvelin.Connectivity.UI.Forms;
using Galvelin.Submission.PRIROTIA.Entities;
using Galvelin.Submission.PRIROTIA.Services;
using Galvelin.Submission.Resources;

namespace Galvelin.Submission.UI.Views
{
    /// <summary>
    /// Finds submitted claims by creation dates, payer, status and text, one page of
    /// SubmissionConstants.CLAIMS_PAGE_SIZE claims at a time, and exports them to or imports them
    /// from an XLSX file. The presenter does the work through the events.
    /// </summary>
    public class FindClaimSubmissionView : UserControl, IFindClaimSubmissionView
    {
        /// <summary>
        /// A file-dialog filter as description|pattern, shared by the export and import dialogs.
        /// </summary>
        private const string XLSX_EXTENSION_FILTER = "XLSX file (*.xlsx)|*.xlsx";

        private readonly DateTimePicker _dateCreationFrom;
        private readonly DateTimePicker _dateCreationTo;
        private readonly SearchResultPickerControl _pickerPayer;
        private readonly ComboBox _comboStatus;
        private readonly TextBox _textSearch;
        private readonly DataGridView _gridClaims;
        private readonly PaginationControl _pagination;

        /// <summary>
        /// The criteria of the last search; the pager moves through its pages.
        /// </summary>
        private ClaimSearchCriteria _searchCriteria;
        /// <summary>
        /// Set on each import and read by ShowValidationReport to point the report at the imported
        /// file's folder.
        /// </summary>
        private string _importFileName;

        public event SearchClaimsVoidHandler SearchClaims;
        public event ExportToExcelVoidHandler ExportToExcel;
        public event ImportFromExcelVoidHandler ImportFromExcel;
        public event SubmissionVoidHandler Initialize;
        public event SearchPayerHandler SearchPayer;
        public event StrictSearchPayerHandler StrictSearchPayer;

        public FindClaimSubmissionView()
        {
            Size = new Size(900, 560);

            // Both date pickers start unticked; GetSearchCriteria sends null for an unticked
            // picker, so a date bound applies only once the user ticks it.
            _dateCreationFrom = new DateTimePicker { Name = "dateCreationFrom", Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false, Location = new Point(110, 12), Width = 130 };
            _dateCreationTo = new DateTimePicker { Name = "dateCreationTo", Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false, Location = new Point(280, 12), Width = 130 };
            // The strategy's SearchEntity opens the payer search dialog when Enter in the picker
            // does not give exactly one match.
            _pickerPayer = new SearchResultPickerControl { Name = "pickerPayer", Location = new Point(110, 42), SearchEntityStrategy = new SearchPayerStrategy() };
            _pickerPayer.SubmitSearchCriteria += OnPayerSubmitSearchCriteriaHandler;
            _comboStatus = new ComboBox { Name = "comboStatus", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(540, 42), Width = 180 };
            _textSearch = new TextBox { Name = "textSearch", Location = new Point(110, 74), Width = 350 };
            // Enter in the search text runs the same path as the Search button, resetting to page
            // 1.
            _textSearch.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    OnSearchClickHandler(sender, e);
            };

            var buttonSearch = new Button { Name = "buttonSearch", Text = "&Search", Location = new Point(540, 73), Size = new Size(82, 23) };
            buttonSearch.Click += OnSearchClickHandler;

            _gridClaims = new DataGridView
            {
                Name = "gridClaims",
                Location = new Point(12, 108),
                Size = new Size(876, 400),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };

            _pagination = new PaginationControl { Name = "pagination", Location = new Point(12, 520), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            _pagination.CurrentPageNumberChanged += OnCurrentPageNumberChangedHandler;

            var buttonExport = new Button { Name = "buttonExport", Text = "&Export to Excel", Location = new Point(560, 522), Size = new Size(110, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            buttonExport.Click += OnExportClickHandler;
            var buttonImport = new Button { Name = "buttonImport", Text = "&Import from Excel", Location = new Point(676, 522), Size = new Size(110, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            buttonImport.Click += OnImportClickHandler;
            var linkClose = new LinkLabel { Name = "linkClose", Text = "Close", AutoSize = true, Location = new Point(845, 527), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            // Closes whichever form hosts the control, and does nothing if there is none.
            linkClose.LinkClicked += (sender, e) => ParentForm?.Close();

            Controls.AddRange(new Control[]
            {
                CreateLabel("Created from:", 12, 16), _dateCreationFrom, CreateLabel("to:", 250, 16), _dateCreationTo,
                CreateLabel("Payer:", 12, 46), _pickerPayer, CreateLabel("Status:", 480, 46), _comboStatus,
                CreateLabel("Search text:", 12, 77), _textSearch, buttonSearch,
                _gridClaims, _pagination, buttonExport, buttonImport, linkClose
            });

            // Initialize is raised on Load rather than in the constructor, so a presenter that
            // subscribes after the view is built still receives it.
            Load += OnLoadHandler;
        }

        /// <summary>
        /// Looked up from the picker's text, which holds either a typed licence or the chosen
        /// payer as "License : Name".
        /// </summary>
        public InsuranceLicense Payer => StrictSearchPayer?.Invoke(_pickerPayer.Text);

        public IList<Claim> Claims
        {
            set => _gridClaims.DataSource = value == null ? null : Mapper.Map<IList<ClaimsViewModel>>(value);
        }

        public int ClaimsTotalCount
        {
            // Ceiling division gives the page count. If the page size were 50, then 101 claims
            // give (101 + 49) / 50 = 3 pages, 100 give 2, and 0 give 0.
            set => _pagination.PagesCount = (value + SubmissionConstants.CLAIMS_PAGE_SIZE - 1) / SubmissionConstants.CLAIMS_PAGE_SIZE;
        }

        public IList<SearchOption> Statuses
        {
            set
            {
                // DisplayMember and ValueMember are set before DataSource, so the combo's first
                // fill already uses the description and value fields.
                _comboStatus.DisplayMember = SearchOption.DESCRIPTION_FIELD_NAME;
                _comboStatus.ValueMember = SearchOption.VALUE_FIELD_NAME;
                _comboStatus.DataSource = value;
            }
        }

        public void ShowValidationReport(IList<UploadValidationErrorMessage> result)
        {
            // The report gets the DOH environment, the errors and the imported file's folder;
            // _importFileName is set in OnImportClickHandler before the import is raised.
            using (var form = new ValidationReportForm(PostOfficeEnvironmentTypeEnum.Doh, result, null,
                System.IO.Path.GetDirectoryName(_importFileName), GlobalResources.GS))
            {
                form.ShowDialog();
            }
        }

        public void ShowSuccessfulMessage(string message)
        {
            MessageDialog.ShowInfoMessage(message, "Info");
        }

        public void ShowErrorMessage(string message)
        {
            MessageDialog.ShowErrorMessage(message, "Error");
        }

        private void OnLoadHandler(object sender, EventArgs e)
        {
            try
            {
                Initialize?.Invoke();
            }
            catch (Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Enter in the payer box: a single match is taken at once, anything else opens the payer
        /// search with the typed text.
        /// </summary>
        private void OnPayerSubmitSearchCriteriaHandler(object sender, EventArgs e)
        {
            try
            {
                // A null list (no subscriber), no match and several matches all fall through to
                // the search dialog; only exactly one match is taken directly.
                IList<InsuranceLicense> payers = SearchPayer?.Invoke(_pickerPayer.Text);
                if (payers != null && payers.Count == 1)
                {
                    _pickerPayer.Value = payers[0];
                    return;
                }

                // The dialog is seeded with the typed text, and the licence it returns through the
                // callback becomes the picker's value.
                _pickerPayer.SearchEntityStrategy.SearchEntity(null, value => _pickerPayer.Value = value, _pickerPayer.Text);
            }
            catch (Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        private void OnSearchClickHandler(object sender, EventArgs e)
        {
            try
            {
                // The criteria are captured at this moment, so paging keeps using them even if the
                // filter controls change, until Search is pressed again.
                _searchCriteria = GetSearchCriteria();
                // Page 1 is set before RunSearch reads it, so a new search always starts at row 0.
                _pagination.CurrentPageNumber = 1;
                RunSearch();
            }
            catch (Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        private void OnCurrentPageNumberChangedHandler()
        {
            try
            {
                // Before any Search, page changes do nothing, because no criteria exist yet.
                if (_searchCriteria == null)
                    return;

                RunSearch();
            }
            catch (Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        private void OnExportClickHandler(object sender, EventArgs e)
        {
            try
            {
                using (var saveFileDialog = new SaveFileDialog { Filter = XLSX_EXTENSION_FILTER, FileName = "Claims.xlsx" })
                {
                    if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
                        return;

                    // Export reads fresh criteria from the controls instead of the last search's
                    // criteria, and sets no page size or start row. A null task, meaning no
                    // subscriber, shows no progress.
                    ShowProgress(ExportToExcel?.Invoke(GetSearchCriteria(), saveFileDialog.FileName));
                }
            }
            catch (Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        private void OnImportClickHandler(object sender, EventArgs e)
        {
            try
            {
                using (var openFileDialog = new OpenFileDialog { Filter = XLSX_EXTENSION_FILTER, CheckFileExists = true })
                {
                    if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                        return;

                    // Stored before the event is raised, so a validation report shown during the
                    // import already has the file's folder.
                    _importFileName = openFileDialog.FileName;
                    ShowProgress(ImportFromExcel?.Invoke(_importFileName));
                }
            }
            catch (Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// The current page of the last search's criteria.
        /// </summary>
        private void RunSearch()
        {
            // The start row is (page − 1) × page size; for example, page 3 with a page size of 50
            // starts at row 100.
            _searchCriteria.PageSize = SubmissionConstants.CLAIMS_PAGE_SIZE;
            _searchCriteria.StartRowIndex = (_pagination.CurrentPageNumber - 1) * SubmissionConstants.CLAIMS_PAGE_SIZE;
            // The same criteria object is changed in place on each page, so its PageSize and
            // StartRowIndex always reflect the last page requested.
            ShowProgress(SearchClaims?.Invoke(_searchCriteria));
        }

        private ClaimSearchCriteria GetSearchCriteria()
        {
            // From is midnight at the start of its day; To, as set below, is one millisecond
            // before the next midnight, so both chosen days are fully covered.
            var searchCriteria = new ClaimSearchCriteria
            {
                CreationDateFrom = _dateCreationFrom.Checked ? _dateCreationFrom.Value.Date : (DateTime?)null,
                // The whole end day is included.
                CreationDateTo = _dateCreationTo.Checked ? _dateCreationTo.Value.Date.AddDays(1).AddMilliseconds(-1) : (DateTime?)null,
                Payer = Payer?.License,
                SearchText = _textSearch.Text.Trim()
            };

            // The status is set only when the selected item is a SearchOption; otherwise
            // StatusOption keeps its default.
            if (_comboStatus.SelectedItem is SearchOption statusOption)
                searchCriteria.StatusOption = statusOption;

            return searchCriteria;
        }

        /// <summary>
        /// A null task, meaning no handler is subscribed, is skipped; otherwise a modal progress
        /// dialog runs over the task and blocks the calling handler until it closes.
        /// </summary>
        private static void ShowProgress(Task task)
        {
            if (task == null)
                return;

            using (var progressPanelForm = new ProgressPanelForm(task))
            {
                progressPanelForm.ShowDialog();
            }
        }

        /// <summary>
        /// Auto-sized labels are placed at fixed coordinates beside the controls they name.
        /// </summary>
        private static Label CreateLabel(string text, int x, int y)
        {
            return new Label { Text = text, AutoSize = true, Location = new Point(x, y) };
        }
    }
}
