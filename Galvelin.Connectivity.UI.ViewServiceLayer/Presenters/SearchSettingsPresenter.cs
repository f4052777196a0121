/*
 * Connects a search settings view to a cached ISearchSettings value and, optionally, to a settings
 * model. The view-only constructor wires the save, refresh and cancel events. The two other
 * constructors chain to it and then fill the cache, either from the model or with the value given.
 * Save copies the view's data into the cache and forwards it to the model when there is one, and
 * Dispose unwires the events.
 */
using System;
using Galvelin.Common.Extensions;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.UI.ViewServiceLayer.Model;
using Galvelin.Connectivity.UI.ViewServiceLayer.Views;
using log4net.Core;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Presenters
{
    public class SearchSettingsPresenter : IDisposable
    {
        private readonly ISearchSettingsView _view;
        private readonly IConnectivitySettingsModel _model;
        private ISearchSettings _searchSettings;

        public SearchSettingsPresenter(ISearchSettingsView view)
        {
            view.ThrowIfNull();

            _view = view;
            // Null until a chained constructor or a save sets it, so refreshing a view-only
            // presenter passes null.
            _searchSettings = null;

            _view.OnSaveChanges += Save;
            _view.OnUpdateView += UpdateView;
            _view.OnCancelChanges += CancelChanges;
        }

        public SearchSettingsPresenter(ISearchSettingsView view, IConnectivitySettingsModel model) : this(view)
        {
            model.ThrowIfNull();

            _model = model;
            // Whatever the model returns, including null, becomes the cached value.
            _searchSettings = model.GetSearchSettings();
        }

        public SearchSettingsPresenter(ISearchSettingsView view, ISearchSettings searchSettings) : this(view)
        {
            // The value is taken without a null check, unlike the model.
            _searchSettings = searchSettings;
            _model = null;
        }

        private void Save()
        {
            "Get updated SearchSettings from the view".ToLog(Level.Debug);
            _searchSettings = _view.GetUpdatedData();

            "Save SearchSettings to the source".ToLog(Level.Debug);
            // With no model, the result stays in UpdatedSearchSettings for the caller to read.
            _model?.Save(_searchSettings);
        }

        private void UpdateView()
        {
            "Update SearchSettingsView state".ToLog(Level.Debug);
            _view.UpdateViewState(UpdatedSearchSettings);
        }

        private void CancelChanges()
        {
            "Cancel SearchSettings changes".ToLog(Level.Debug);
            // Cancel rereads the model when one is given; otherwise the cached value is kept.
            if (_model != null)
            {
                _searchSettings = _model.GetSearchSettings();
            }
        }

        public void Dispose()
        {
            "Unsubscribe SearchSettingsView events".ToLog(Level.Debug);
            // Without this, the view's events keep the presenter alive and keep calling its
            // handlers.
            _view.OnSaveChanges -= Save;
            _view.OnUpdateView -= UpdateView;
            _view.OnCancelChanges -= CancelChanges;
        }

        public ISearchSettings UpdatedSearchSettings => _searchSettings;
    }
}
