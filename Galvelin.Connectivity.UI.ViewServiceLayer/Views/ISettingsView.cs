/*
 * Generic settings view: data goes in through UpdateViewState and comes back edited from
 * GetUpdatedData, alongside refresh, save and cancel events.
 */
using System;
using Galvelin.Connectivity.Settings;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Views
{
    public interface ISettingsView<T>
    {
        void UpdateViewState(T data);
        T GetUpdatedData();

        #region Settings events

        event Action OnUpdateView;
        event Action OnSaveChanges;
        event Action OnCancelChanges; 

        #endregion
    }
}
