using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Shafafiya;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.UI.ViewServiceLayer.Model;
using Galvelin.Connectivity.UI.ViewServiceLayer.Views;
using log4net.Core;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Presenters
{
    /// <summary>
    /// The edit login presenter.
    /// </summary>
    public class EditLoginPresenter : IDisposable
    {
        private readonly IEditLoginView _view;
        private readonly IConnectivitySettingsModel _model;

        /// <summary>
        /// Null means nothing was saved or the edit was cancelled.
        /// </summary>
        private PostOfficeLogin _login;

        public PostOfficeLogin UpdatedLogin => _login;

        /// <summary>
        /// The constructor of the EditLoginPresenter for the add login case
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="model">The <see cref="IConnectivitySettingsModel"/> object.</param>
        public EditLoginPresenter(IEditLoginView view, IConnectivitySettingsModel model = null)
        {
            view.ThrowIfNull();

            _view = view;
            _model = model;
            _login = null;

            _view.OnSaveChanges += Save;
            _view.OnUpdateView += UpdateView;
            _view.OnCancelChanges += CancelChanges;
        }

        /// <summary>
        /// The constructor of the EditLoginPresenter for the edit login case
        /// </summary>
        /// <param name="view">Edit login view</param>
        /// <param name="login">Login settings</param>
        /// <param name="model">The <see cref="IConnectivitySettingsModel"/> object.</param>
        public EditLoginPresenter(IEditLoginView view, PostOfficeLogin login, IConnectivitySettingsModel model = null)
            : this(view, model)
        {
            _login = login;
        }

        /// <summary>
        /// Event handler for the edit login save button click event
        /// </summary>
        private void Save()
        {
            LoggerExtensions.ToLog("Get updated Login from the view", Level.Debug);
            var login = _view.GetUpdatedData();
            LoggerExtensions.ToLog("Save Login to the source", Level.Debug);
            // Skipped when no model was given; the login is still returned through UpdatedLogin.
            // The login being edited (null when adding) is replaced, not kept beside its new form.
            _model?.Update(_login, login);
            _login = login;
        }

        private void UpdateView()
        {
            LoggerExtensions.ToLog("Update view state", Level.Debug);
            _view.UpdateViewState(UpdatedLogin);
        }

        private void CancelChanges()
        {
            LoggerExtensions.ToLog("Cancel EditLogin changes", Level.Debug);
            // Clears the result so callers see no updated login after a cancel.
            _login = null;
        }

        /// <summary>
        /// True when at least one licence is a known payer or TPA code; false for null or empty
        /// input.
        /// </summary>
        public bool CheckLicensesIfContainsValidPayerOrTpaNumber(IList<string> licenses)
        {
            if (licenses.IsNullOrEmpty())
                return false;

            return licenses.Any(code => PayerLicensesRepository.IsCodeValid(code)
                                        || TpaLicensesRepository.IsCodeValid(code));
        }

        public bool CheckLicensesIfContainsValidPayerOrTpaNumber(string loginLicenses)
        {
            var licenses = GetListOfLicensees(loginLicenses);

            return CheckLicensesIfContainsValidPayerOrTpaNumber(licenses);
        }

        /// <summary>
        /// Splits on commas, semicolons and spaces and upper-cases each part, e.g. "ab1, c2;d3"
        /// gives ["AB1", "C2", "D3"]; blank input gives an empty list.
        /// </summary>
        private static IList<string> GetListOfLicensees(string loginLicenses)
        {
            return string.IsNullOrWhiteSpace(loginLicenses)
                ? new List<string>()
                : loginLicenses.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                               .Select(x => x.Trim().ToUpper())
                               .ToList();
        }

        public void Dispose()
        {
            LoggerExtensions.ToLog("Unsubscribe EditLoginView events", Level.Debug);
            _view.OnSaveChanges -= Save;
            _view.OnUpdateView -= UpdateView;
            _view.OnCancelChanges -= CancelChanges;
        }
    }
}
