/*
 * Lets the user choose an optional claim-creation date range and asks a subscriber of
 * GenerateReport to write a dispensed-versus-claimed amounts report to an XLSX path. Each date
 * editor's Tag holds a bool that says whether that bound is active. SetDateEditEnabled keeps that
 * bool in step with the glyph image, text visibility and colour, and EnableSearchButton reads it.
 * On load both bounds are set to today but left inactive; preset links, typing a date or clicking
 * the glyph button then switch bounds on or off. Generating turns the active bounds into search
 * criteria, asks for a file name, raises GenerateReport and shows a progress form for whatever the
 * subscriber returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galvelin.Common.Services;
using Galvelin.Common.UI.WinForms.Helpers;
using Galvelin.Submission.PRIROTIA.Entities;
using Galvelin.Common.Extensions;
using Galvelin.Common.UI.WinForms;

namespace Galvelin.Submission.UI.Views
{
    public partial class DispensedClaimedAmountsReportView : UserControl, IDispensedClaimedAmountsReportView
    {
        private const string SELECT_SAVE_DIRECTORY = "Select a directory for saving report:";
        private const string XLSX_EXTENSION_FILTER = "XLSX file (*.xlsx)|*.xlsx";
        /// <summary>
        /// {0} takes the From date and {1} the To part, both formatted as yyyyMMdd; the generate
        /// handler builds the To part.
        /// </summary>
        private const string FILE_NAME = "Dispensed vs Claimed Amounts Report {0}{1}";

        public DispensedClaimedAmountsReportView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised with the search criteria and the chosen file path; its return value is handed to
        /// ProgressPanelForm.
        /// </summary>
        public event ExportToExcelVoidHandler GenerateReport;

        /// <summary>
        /// Load-time failures are logged and shown with the full exception text rather than a
        /// generic message.
        /// </summary>
        private void OnControlLoadHandler(object sender, EventArgs e)
        {
            try
            {
                InitializeFilters();
            }
            catch (Exception exp)
            {
                Galvelin.Common.Services.LoggingService.Log.Error(exp.ToString());
                Galvelin.Common.UI.WinForms.Helpers.MessageDialog.ShowErrorMessage(exp.ToString(), "Error");
            }
        }

        public void ShowErrorMessage(string message)
        {
            Galvelin.Common.UI.WinForms.Helpers.MessageDialog.ShowErrorMessage(message, "Error");
        }
        public void ShowSuccessfulMessage(string message)
        {

            Galvelin.Common.UI.WinForms.Helpers.MessageDialog.ShowInfoMessage(message, "Info");
        }

        #region Filters

        /// <summary>
        /// Both editors get today's span, from midnight to 23:59:59.999, but start inactive, so the
        /// Generate button starts disabled. The DateTime assignments run while Tag is still null,
        /// so the change handlers return early and do not switch the bounds on.
        /// </summary>
        private void InitializeFilters()
        {
            dtClaimCreationDateFrom.DateTime = DateTime.Today;
            dtClaimCreationDateTo.DateTime = DateTime.Today.AddDays(1).AddMilliseconds(-1);
            dtClaimCreationDateFrom.Tag = dtClaimCreationDateTo.Tag = false;
            SetDateEditEnabled(dtClaimCreationDateFrom, false);
            SetDateEditEnabled(dtClaimCreationDateTo, false);
            EnableSearchButton();
        }

        /// <summary>
        /// Index 1 of Buttons is the glyph button, the second one added in the designer; image 1
        /// marks an active bound and image 0 an inactive one. Tag is set here so that it matches
        /// the look, and GetFilterDate and EnableSearchButton read only Tag.
        /// </summary>
        private void SetDateEditEnabled(DevExpress.XtraEditors.DateEdit dateEdit, bool isEnabled)
        {
            if (isEnabled)
            {
                dateEdit.Properties.Buttons[1].Image = filtersImageCollection.Images[1];
                dateEdit.Tag = true;
                dateEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                dateEdit.Properties.Appearance.ForeColor = Color.Black;
            }
            else
            {
                dateEdit.Properties.Buttons[1].Image = filtersImageCollection.Images[0];
                dateEdit.Tag = false;
                dateEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
                dateEdit.Properties.Appearance.ForeColor = Color.Gray;
            }
        }

        /// <summary>
        /// Any date change on an inactive From bound switches it on, so picking a date needs no
        /// separate glyph click. A null Tag means initialization has not yet set the flag.
        /// </summary>
        private void OnCreationDateFromDateTimeChangedHandler(object sender, EventArgs e)
        {
            if (dtClaimCreationDateFrom.Tag == null)
            {
                return;
            }

            if (!(bool)dtClaimCreationDateFrom.Tag)
            {
                SetDateEditEnabled(dtClaimCreationDateFrom, true);
            }

            try
            {
                EnableSearchButton();
            }
            catch (Exception exp)
            {
                LoggingService.Log.Error(exp.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null, "Unexpected Error Message");
            }
        }

        /// <summary>
        /// Only the glyph button toggles the bound; presses of the drop-down button are ignored
        /// here.
        /// </summary>
        private void OnCreationDateFromButtonClickHandler(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind != DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
            {
                return;
            }
            SetDateEditEnabled(dtClaimCreationDateFrom, !(bool)dtClaimCreationDateFrom.Tag);

            try
            {
                EnableSearchButton();
            }
            catch (Exception exp)
            {
                LoggingService.Log.Error(exp.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null, "Unexpected Error Message");
            }
        }

        private void OnCreationDateToButtonClickHandler(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind != DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
            {
                return;
            }
            SetDateEditEnabled(dtClaimCreationDateTo, !(bool)dtClaimCreationDateTo.Tag);

            try
            {
                EnableSearchButton();
            }
            catch (Exception exp)
            {
                LoggingService.Log.Error(exp.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null, "Unexpected Error Message");
            }
        }

        /// <summary>
        /// Mirrors the From handler for the To bound.
        /// </summary>
        private void OnCreationDateToDateTimeChangedHandler(object sender, EventArgs e)
        {

            if (dtClaimCreationDateTo.Tag == null)
            {
                return;
            }


            if (!(bool)dtClaimCreationDateTo.Tag)
            {
                SetDateEditEnabled(dtClaimCreationDateTo, true);
            }
            try
            {
                EnableSearchButton();
            }
            catch (Exception exp)
            {
                MessageDialog.ShowUnexpectedErrorMessage(null, "Unexpected Error Message");
                LoggingService.Log.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Sets today from midnight to its last millisecond and switches both bounds on explicitly,
        /// whether or not the change events already did.
        /// </summary>
        private void OnTodayLickClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var date = DateTime.Now.Date;
            dtClaimCreationDateFrom.DateTime = date;
            dtClaimCreationDateTo.DateTime = date.AddDays(1).AddMilliseconds(-1);
            SetDateEditEnabled(dtClaimCreationDateFrom, true);
            SetDateEditEnabled(dtClaimCreationDateTo, true);
            EnableSearchButton();
        }

        /// <summary>
        /// DayOfWeek counts Sunday as 0, so diff is the number of days since Sunday. On a Wednesday
        /// (3), From moves back three days to Sunday midnight, while To stays at the end of today.
        /// </summary>
        private void OnThisWeekLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var date = DateTime.Now.Date;
            var diff = (int)date.DayOfWeek - (int)DayOfWeek.Sunday;
            if (diff < 0)
            {
                diff = diff + 7;
            }
            dtClaimCreationDateFrom.DateTime = date.AddDays(-1 * diff);
            dtClaimCreationDateTo.DateTime = date.AddDays(1).AddMilliseconds(-1);
            SetDateEditEnabled(dtClaimCreationDateFrom, true);
            SetDateEditEnabled(dtClaimCreationDateTo, true);
            EnableSearchButton();
        }

        /// <summary>
        /// From is the first of the current month at midnight and To is the end of today, so the
        /// range covers the month so far.
        /// </summary>
        private void OnThisMonthLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var date = DateTime.Now.Date;
            dtClaimCreationDateFrom.DateTime = new DateTime(date.Year, date.Month, 1);
            dtClaimCreationDateTo.DateTime = date.AddDays(1).AddMilliseconds(-1);
            SetDateEditEnabled(dtClaimCreationDateFrom, true);
            SetDateEditEnabled(dtClaimCreationDateTo, true);
            EnableSearchButton();
        }

        /// <summary>
        /// On the 15th, AddDays(-14) reaches the 1st of this month and AddMonths(-1) the 1st of the
        /// previous month. Adding one month back and subtracting 1 ms gives that month's last day
        /// at 23:59:59.999, whatever its length.
        /// </summary>
        private void OnLastMonthLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var today = DateTime.Now.Date;
            dtClaimCreationDateFrom.DateTime = today.AddDays(-1 * today.Day + 1).AddMonths(-1);
            dtClaimCreationDateTo.DateTime = dtClaimCreationDateFrom.DateTime.AddMonths(1).AddMilliseconds(-1);
            SetDateEditEnabled(dtClaimCreationDateFrom, true);
            SetDateEditEnabled(dtClaimCreationDateTo, true);
            EnableSearchButton();
        }

        /// <summary>
        /// Either active bound is enough, so a From-only or a To-only range is allowed. With both
        /// bounds off, the report cannot be requested.
        /// </summary>
        private void EnableSearchButton()
        {
            buttonGenerateReport.Enabled = (bool)dtClaimCreationDateFrom.Tag || (bool)dtClaimCreationDateTo.Tag;
        }

        #endregion Filters


        /// <summary>
        /// Closes the hosting form; when the control sits on no form, nothing happens.
        /// </summary>
        private void OnCloseLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.ParentForm?.Close();
        }

        private void OnBtnGenerateReportClickHandler(object sender, EventArgs e)
        {
            try
            {
                var fromDate = GetFilterDate(dtClaimCreationDateFrom);
                var toDate = GetFilterDate(dtClaimCreationDateTo);

                // With both bounds active, the name ends in the From date, a dash, then the To
                // date; otherwise the To text is appended with no dash.
                string fileName = string.Format(FILE_NAME,
                    fromDate.ToFormattedString("yyyyMMdd"),
                    fromDate != null && toDate != null ? string.Format("-{0}", toDate.ToFormattedString("yyyyMMdd")) : toDate.ToFormattedString("yyyyMMdd"));

                // The dialog only supplies a path with the suggested name prefilled; the report
                // itself is written by the event subscriber.
                var saveFileDialog = new SaveFileDialog()
                {
                    Title = SELECT_SAVE_DIRECTORY,
                    Filter = XLSX_EXTENSION_FILTER,
                    FileName = fileName
                };
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The criteria are rebuilt from the editors rather than reusing fromDate and
                    // toDate, which gives the same values because the editors cannot change while
                    // the dialog is modal.
                    var reportService = this.GenerateReport?.Invoke(new ClaimSearchCriteria
                    {
                        CreationDateFrom = GetFilterDate(dtClaimCreationDateFrom),
                        CreationDateTo = GetFilterDate(dtClaimCreationDateTo)
                    }, saveFileDialog.FileName);

                    // ShowDialog blocks until the progress form closes, and the using block
                    // disposes it afterwards.
                    using (var progressPanel = new ProgressPanelForm(reportService))
                    {
                        progressPanel.ShowDialog();
                    }
                }
            }
            catch (Exception exp)
            {
                LoggingService.Log.Error(exp.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null, "Unexpected Error Message");
            }
        }

        /// <summary>
        /// Reads the active flag from Tag and copies the editor's value down to the millisecond, so
        /// ticks below a millisecond are dropped and the result has an unspecified Kind.
        /// </summary>
        private DateTime? GetFilterDate(DevExpress.XtraEditors.DateEdit dateEdit)
        {
            // An inactive bound yields null. The end of a day, 23:59:59.999, is sent whole.
            return (bool)dateEdit.Tag ?
                    new DateTime(dateEdit.DateTime.Year,
                                 dateEdit.DateTime.Month,
                                 dateEdit.DateTime.Day,
                                 dateEdit.DateTime.Hour,
                                 dateEdit.DateTime.Minute,
                                 dateEdit.DateTime.Second,
                                 dateEdit.DateTime.Millisecond) : null as DateTime?;
        }
    }
}
