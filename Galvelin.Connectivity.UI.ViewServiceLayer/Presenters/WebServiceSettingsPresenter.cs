/*
 * Connects a web service settings view to a cached IWebServiceSettings value and, optionally, to a
 * settings model. The view-only constructor wires the save, refresh and cancel events. The chained
 * constructors then load the cache from the model or from the value given. Save copies the view's
 * data into the cache and passes it to the model when there is one. Dispose must be called to
 * unwire the view's events.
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
    public class WebServiceSettingsPresenter : IDisposable
    {
        private readonly IWebServiceSettingsView _view;
        private readonly IConnectivitySettingsModel _model;
        private IWebServiceSettings _webServiceSettings;

        public WebServiceSettingsPresenter(IWebServiceSettingsView view)
        {
            view.ThrowIfNull();

            _view = view;
            // Null until set by a chained constructor or by a save, so a view-only presenter first
            // shows null.
            _webServiceSettings = null;

            _view.OnSaveChanges += Save;
            _view.OnUpdateView += UpdateView;
            _view.OnCancelChanges += CancelChanges;
        }

        public WebServiceSettingsPresenter(IWebServiceSettingsView view, IConnectivitySettingsModel model) : this(view)
        {
            model.ThrowIfNull();

            _model = model;
            _webServiceSettings = model.GetWebServiceSettings();
        }

        public WebServiceSettingsPresenter(IWebServiceSettingsView view, IWebServiceSettings webServiceSettings) : this(view)
        {
            // Accepted without a null check, unlike the model in the constructor above.
            _webServiceSettings = webServiceSettings;
            _model = null;
        }

        private void Save()
        {
            "Get updated WebServiceSettings from the view".ToLog(Level.Debug);
            _webServiceSettings = _view.GetUpdatedData();

            "Save WebServiceSettings to the source".ToLog(Level.Debug);
            // Without a model, the saved value is kept only in UpdatedWebServiceSettings.
            _model?.Save(_webServiceSettings);
        }

        private void UpdateView()
        {
            "Update WebServiceSettingsView state".ToLog(Level.Debug);
            // Passes the field directly; it is the same value UpdatedWebServiceSettings returns.
            _view.UpdateViewState(_webServiceSettings);
        }

        private void CancelChanges()
        {
            "Cancel WebService changes".ToLog(Level.Debug);
            // Cancel rereads the model when one is given; otherwise the cached value is kept.
            if (_model != null)
            {
                _webServiceSettings = _model.GetWebServiceSettings();
            }
        }

        public void Dispose()
        {
            "Unsubscribe WebServiceSettingsView events".ToLog(Level.Debug);
            // Removing the handlers ends the view's references to this presenter.
            _view.OnSaveChanges -= Save;
            _view.OnUpdateView -= UpdateView;
            _view.OnCancelChanges -= CancelChanges;
        }

        public IWebServiceSettings UpdatedWebServiceSettings => _webServiceSettings;
    }
}
