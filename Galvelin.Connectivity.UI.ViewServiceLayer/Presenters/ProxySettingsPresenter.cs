/*
 * Connects a proxy settings view to a cached IProxySettings value and, optionally, to a settings
 * model. The view-only constructor subscribes to the save, refresh and cancel events. The other
 * constructors chain to it and then set the cache, either from the model or from the caller. Save
 * takes the view's data and stores it through the model when there is one, and Dispose detaches
 * the handlers.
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
    public class ProxySettingsPresenter : IDisposable
    {
        private readonly IProxySettingsView _view;
        private readonly IConnectivitySettingsModel _model;
        private IProxySettings _proxySettings;

        public ProxySettingsPresenter(IProxySettingsView view)
        {
            view.ThrowIfNull();

            _view = view;
            // Starts as null, so a view-only presenter sends null to the view until data is saved.
            _proxySettings = null;

            _view.OnSaveChanges += Save;
            _view.OnUpdateView += UpdateView;
            _view.OnCancelChanges += CancelChanges;
        }

        public ProxySettingsPresenter(IProxySettingsView view, IConnectivitySettingsModel model) : this(view)
        {
            model.ThrowIfNull();

            _model = model;
            _proxySettings = model.GetProxySettings();
        }

        public ProxySettingsPresenter(IProxySettingsView view, IProxySettings proxySettings) : this(view)
        {
            // There is no null check here, so a null value is stored and later passed to the view.
            _proxySettings = proxySettings;
            _model = null;
        }

        private void Save()
        {
            "Get updated ProxySettings from the view".ToLog(Level.Debug);
            _proxySettings = _view.GetUpdatedData();

            "Save ProxySettings to the source".ToLog(Level.Debug);
            // Without a model, the saved value is held only in UpdatedProxySettings.
            _model?.Save(_proxySettings);
        }

        private void UpdateView()
        {
            "Update ProxySettingsView state".ToLog(Level.Debug);
            // Sends the cached value as it stands; a cancel does not call this itself.
            _view.UpdateViewState(UpdatedProxySettings);
        }

        private void CancelChanges()
        {
            "Cancel ProxySettings changes".ToLog(Level.Debug);
            // Cancel rereads the model when one is given; otherwise the cached value is kept.
            if (_model != null)
            {
                _proxySettings = _model.GetProxySettings();
            }
        }

        public void Dispose()
        {
            "Unsubscribe ProxySettingsView events".ToLog(Level.Debug);
            // Detaching stops the view from calling into this presenter after disposal.
            _view.OnSaveChanges -= Save;
            _view.OnUpdateView -= UpdateView;
            _view.OnCancelChanges -= CancelChanges;
        }

        public IProxySettings UpdatedProxySettings => _proxySettings;
    }
}
