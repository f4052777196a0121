/*
 * Connects a logins view to a cached logins collection and, optionally, to a settings model. The
 * view-only constructor subscribes to the view's five events and starts with a new
 * PostOfficeLoginsSettings; the other two chain to it and then replace that collection. Editing
 * and deleting change only the cached collection and then refresh the view. Save takes the view's
 * data and passes it to the model when there is one. Dispose detaches the handlers from the view.
 */
using System;
using Galvelin.Common.Extensions;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.UI.ViewServiceLayer.Extensions;
using Galvelin.Connectivity.UI.ViewServiceLayer.Model;
using Galvelin.Connectivity.UI.ViewServiceLayer.Views;
using log4net.Core;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Presenters
{
    public class LoginsSettingsPresenter : IDisposable
    {
        private readonly ILoginsSettingsView _view;
        private readonly IConnectivitySettingsModel _model;
        /// <summary>
        /// The working collection that is pushed to the view and exposed through
        /// UpdatedLoginsSettings. Without a model, this is the only place edits are kept.
        /// </summary>
        private IPostOfficeLoginsSettings _loginsSettings;

        public LoginsSettingsPresenter(ILoginsSettingsView view)
        {
            view.ThrowIfNull();

            _view = view;
            _model = null;
            // A new collection gives edit and delete a target even when no settings come from
            // elsewhere.
            _loginsSettings = new PostOfficeLoginsSettings();

            _view.OnEditLogin += EditLogin;
            _view.OnSaveChanges += Save;
            _view.OnUpdateView += UpdateView;
            _view.OnDeleteLogin += DeleteLogin;
            _view.OnCancelChanges += CancelChanges;
        }

        public LoginsSettingsPresenter(ILoginsSettingsView view, IConnectivitySettingsModel model) : this(view)
        {
            model.ThrowIfNull();
            
            _model = model;
            // SetLoginsSettings throws on null, so a model that returns no logins settings makes
            // construction fail.
            SetLoginsSettings(model.GetLoginsSettings());
        }

        public LoginsSettingsPresenter(ILoginsSettingsView view, IPostOfficeLoginsSettings loginsSettings) : this(view)
        {
            SetLoginsSettings(loginsSettings);
        }

        private void SetLoginsSettings(IPostOfficeLoginsSettings loginsSettings)
        {
            loginsSettings.ThrowIfNull();

            _loginsSettings = loginsSettings;
        }

        private void EditLogin(PostOfficeLogin oldLogin, PostOfficeLogin newLogin)
        {
            $"Asked to update or add a login '{oldLogin?.Name ?? newLogin?.Name}'".ToLog(Level.Debug);
            $"Login '{oldLogin?.Name ?? newLogin?.Name} is updating in the cache without fixing in persistent storage.'".ToLog(Level.Debug);
            // Only the cache changes here. Nothing reaches the model until the view raises
            // OnSaveChanges.
            _loginsSettings.ReplaceLogin(oldLogin, newLogin);
            UpdateView();
        }

        private void DeleteLogin(PostOfficeLogin login)
        {
            $"Asked to delete login '{login?.Name}'".ToLog(Level.Debug);

            // A null login is logged and ignored, and the view is not refreshed.
            if (login == null)
                return;

            $"Delete login '{login.Name}'".ToLog(Level.Debug);
            _loginsSettings.Remove(login);
            UpdateView();
        }

        private void Save()
        {
            "Get updated values from the view".ToLog(Level.Debug);
            // The view's data replaces the cached collection as a whole rather than being merged
            // into it.
            _loginsSettings = _view.GetUpdatedData();

            "Save Logins to the source".ToLog(Level.Debug);
            // With no model, the new data is held only in UpdatedLoginsSettings.
            _model?.Save(_loginsSettings);
        }

        private void CancelChanges()
        {
            "Cancel LoginsSettings changes".ToLog(Level.Debug);
            // Reloads from the model; with no model the cached settings are kept as they are.
            if (_model != null)
                _loginsSettings = _model.GetLoginsSettings();
        }

        private void UpdateView()
        {
            "Update view state".ToLog(Level.Debug);
            // The cached collection itself is passed to the view, so later EditLogin or
            // DeleteLogin calls act on the same object it received.
            _view.UpdateViewState(UpdatedLoginsSettings);
        }

        public void Dispose()
        {
            "Unsubscribe LoginsSettingsView events".ToLog(Level.Debug);
            // Each handler is removed with the same method it was added with. Until this runs, the
            // view keeps the presenter reachable and can still call it.
            _view.OnEditLogin -= EditLogin;
            _view.OnSaveChanges -= Save;
            _view.OnUpdateView -= UpdateView;
            _view.OnDeleteLogin -= DeleteLogin;
            _view.OnCancelChanges -= CancelChanges;
        }

        public IPostOfficeLoginsSettings UpdatedLoginsSettings => _loginsSettings;
    }
}
