/*
 * Builds the payer-search window around its view and a presenter. The presenter hands the chosen
 * licence on to the caller's callback. An optional criteria string is written into the view only
 * after the presenter exists. The presenter is disposed with the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galvelin.Submission.Presenters;
using Galvelin.Submission.Resources;
using Galvelin.Submission.UI.Views;

namespace Galvelin.Submission.UI.Forms
{
    /// <summary>
    /// Hosts <see cref="SearchInsuranceLicenseView"/>; the chosen licence goes to the callback. A
    /// criteria string starts a search at once.
    /// </summary>
    public class SearchInsuranceLicenseForm : Form
    {
        private readonly SearchInsuranceLicensePresenter _presenter;

        /// <summary>
        /// Passes null criteria, so the view's search box is left as it is.
        /// </summary>
        public SearchInsuranceLicenseForm(Action<object> callback) : this(callback, null)
        {
        }

        public SearchInsuranceLicenseForm(Action<object> callback, string searchCriteria)
        {
            Name = "SearchInsuranceLicenseForm";
            Text = "Search Payer";
            Icon = GlobalResources.GS;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            var view = new SearchInsuranceLicenseView { Name = "searchInsuranceLicenseView", Dock = DockStyle.Fill };
            ClientSize = view.Size;
            Controls.Add(view);

            // The callback is wrapped in a lambda rather than passed directly, and it receives
            // each licence the presenter reports.
            _presenter = new SearchInsuranceLicensePresenter(view, license => callback(license));

            // A null criteria leaves the view untouched; an empty string is still written.
            if (searchCriteria != null)
            {
                view.SearchCriteria = searchCriteria;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed only on an explicit Dispose.
                _presenter.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
