/*
 * Provides a user control for searching insurance licenses and picking one. The Search button,
 * Enter in the text box, or the SearchCriteria setter raise SearchInsuranceLicense with the search
 * text, and the subscriber is expected to assign InsuranceLicenses before returning, which rebinds
 * the grid. The Select button, a double-click, or Enter on a grid row raise
 * SelectInsuranceLicense, whose subscriber can read SelectedLicense, and then close the host form.
 * The Close link closes the form without raising any event. Each event handler logs an exception
 * and shows the unexpected-error message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Galvelin.Common.UI.WinForms.Extensions;
using Galvelin.Common.UI.WinForms.Helpers;
using Galvelin.Submission.PRIROTIA.Entities;
using Galvelin.Submission.Resources;
using DevExpress.XtraGrid.Columns;

namespace Galvelin.Submission.UI.Views
{
    public partial class SearchInsuranceLicenseView : UserControl, ISearchInsuranceLicenseView
    {
        /// <summary>
        /// Holds the last list assigned through InsuranceLicenses; it stays null until the first
        /// assignment.
        /// </summary>
        private IList<InsuranceLicense> _insuranceLicenses;
        /// <summary>
        /// MakeSearch checks _insuranceLicenses right after invoking this event, so a subscriber
        /// must assign InsuranceLicenses synchronously or the Select button and the no-match
        /// message reflect the previous results.
        /// </summary>
        public event SearchInsuranceLicenseHandler SearchInsuranceLicense;
        public event SubmissionVoidHandler SelectInsuranceLicense;

        public SearchInsuranceLicenseView()
        {
            InitializeComponent();

            // The designer wires no grid events: a double-click or Enter on a row selects it.
            gridViewFiles.DoubleClick += OnFoundLicensesCellDoubleClickHandler;
            gridViewFiles.KeyDown += OnGridLicensesKeyDownHandler;
        }

        public IList<InsuranceLicense> InsuranceLicenses
        {
            set
            {
                // Replacing null with an empty list keeps _insuranceLicenses non-null from here
                // on.
                _insuranceLicenses = value ?? new List<InsuranceLicense>();
                BindDataToGrid(_insuranceLicenses);
            }
        }


        public InsuranceLicense SelectedLicense
        {
            get
            {
                var view = (DevExpress.XtraGrid.Views.Grid.GridView)gridLicenses.MainView;
                // Reads the focused row of the grid's main view; callers treat a null result as
                // "no row selected", as when the grid has no data source.
                return view.GetRow(view.FocusedRowHandle) as InsuranceLicense;
            }
        }

        public string SearchCriteria
        {
            set
            {
                var searchText = value;
                txtSearchCriterion.Text = searchText;

                // Unlike the Search button, this path neither trims nor validates, so an empty
                // value is still passed to subscribers and no "no matching records" message is
                // shown.
                MakeSearch(searchText);
            }
        }


        private void OnCmdFindInsuranceLicenseHandler(object sender, EventArgs e)
        {
            try
            {
                // Trimming first means a whitespace-only entry counts as empty and is rejected by
                // IsValidSearchString.
                var searchString = txtSearchCriterion.Text.Trim();
                if (IsValidSearchString(searchString))
                {
                    MakeSearch(searchString);

                    if (_insuranceLicenses.IsNullOrEmpty())
                        MessageDialog.ShowInfoMessage(ErrorMessages.NoMatchingRecords);
                }
            }
            catch (Exception exc)
            {
                LoggingService.Log.Error(exc.ToString());
                MessageDialog.ShowUnexpectedErrorMessage();
            }
        }

        private void OnLicensesCurrentCellChangedHandler(object sender, EventArgs e)
        {
            cmdSelect.Enabled = !_insuranceLicenses.IsNullOrEmpty();
        }

        private void OnCmdSelectLicenseHandler(object sender, EventArgs e)
        {
            try
            {
                // The button is enabled only while results exist, so no null check on
                // SelectedLicense is made here.
                SelectInsuranceLicense?.Invoke();
                DisposeParent();
            }
            catch (Exception exc)
            {
                LoggingService.Log.Error(exc.ToString());
                MessageDialog.ShowUnexpectedErrorMessage();
            }
        }

        private void OnFoundLicensesCellDoubleClickHandler(object sender, EventArgs e)
        {
            try
            {
                // A double-click on an empty grid or a header leaves no focused row, so nothing is
                // selected and the form stays open.
                if (SelectedLicense == null)
                {
                    return;
                }

                SelectInsuranceLicense?.Invoke();
                DisposeParent();
            }
            catch (Exception exc)
            {
                LoggingService.Log.Error(exc.ToString());
                MessageDialog.ShowUnexpectedErrorMessage();
            }
        }

        private void OnCLoseLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                DisposeParent();
            }
            catch (Exception exc)
            {
                LoggingService.Log.Error(exc.ToString());
                MessageDialog.ShowUnexpectedErrorMessage();
            }
        }

        private void OnTxtSearchCriterionKeyDownHandler(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter follows the same path as the Search button, including trimming, validation
                // and the no-match message.
                e.DoActionOnPressEnter(() => OnCmdFindInsuranceLicenseHandler(sender, e));
            }
            catch (Exception exc)
            {
                LoggingService.Log.Error(exc.ToString());
                MessageDialog.ShowUnexpectedErrorMessage();
            }
        }

        private void OnGridLicensesKeyDownHandler(object sender, KeyEventArgs e)
        {
            try
            {
                e.DoActionOnPressEnter(() =>
                {
                    if (SelectedLicense != null)
                    {
                        OnCmdSelectLicenseHandler(sender, e);
                    }
                });
            }
            catch (Exception exc)
            {
                LoggingService.Log.Error(exc.ToString());
                MessageDialog.ShowUnexpectedErrorMessage();
            }
        }

        private void OnControlLoadHandler(object sender, EventArgs e)
        {
            txtSearchCriterion.Select();
        }

        private void BindDataToGrid(IEnumerable<InsuranceLicense> insuranceLicenses)
        {
            // Clearing first forces the grid to rebind even when the same list instance is
            // assigned again.
            gridLicenses.DataSource = null;

            // An empty result leaves DataSource null, so the grid shows no rows and
            // SelectedLicense returns null.
            if (insuranceLicenses != null && !insuranceLicenses.IsNullOrEmpty())
            {
                gridLicenses.DataSource = insuranceLicenses;
            }
        }

        private static bool IsValidSearchString(string searchString)
        {
            if (!string.IsNullOrEmpty(searchString))
            {
                return true;
            }

            // An empty search reuses the no-matching-records message instead of a separate prompt.
            MessageDialog.ShowInfoMessage(ErrorMessages.NoMatchingRecords);
            return false;
        }

        private void MakeSearch(string searchString)
        {
            try
            {
                SearchInsuranceLicense?.Invoke(searchString);
                // Recomputed after the event so that Select is usable only when the subscriber
                // supplied at least one license.
                cmdSelect.Enabled = !_insuranceLicenses.IsNullOrEmpty();
            }
            catch (Exception exc)
            {
                LoggingService.Log.Error(exc.ToString());
                MessageDialog.ShowUnexpectedErrorMessage();
            }
        }

        private void DisposeParent()
        {
            this.GetHostForm().Close();
        }
    }
}
